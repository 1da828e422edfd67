/*
 * Event data that carries the upload file info given at construction.
 */
using System;

namespace Utilities.Ftp;

public class FileUploadedEventArgs : EventArgs
{
	public IFtpUploadFileInfo Info
	{
		get;
	}

	public FileUploadedEventArgs (IFtpUploadFileInfo info)
	{
		Info = info;
	}
}
