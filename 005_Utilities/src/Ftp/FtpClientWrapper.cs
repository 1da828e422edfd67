/*
 * Wraps a FluentFTP client behind IBasicFtpClient, setting host, credentials, encryption, data
 * connection mode and port once in the constructor. Most members forward straight to that client.
 * When encryption is on, the client's certificate checks are routed to OnValidateCertificate,
 * which looks at ValidCertificates only when the TLS handshake reports policy errors. Connect and
 * Disconnect check the connection state first, so repeated calls do nothing. Dispose releases the
 * client at most once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using FluentFTP;

using log4net;

namespace Utilities.Ftp;

public class FtpClientWrapper : IBasicFtpClient, IDisposable
{
	private static readonly ILog log = LogManager.GetLogger (System.Reflection.MethodBase.GetCurrentMethod ().DeclaringType);

	private readonly FtpClient client;
	private readonly NetworkCredential credentials;
	private bool isDisposed;

	public string Host => client.Host;

	public int Port => client.Port;

	public NetworkCredential Credentials => credentials;

	public bool IsConnected => client.IsConnected;

	/// <summary>
	/// Raw certificate data strings to accept despite policy errors; the handler reads this
	/// property on every check, so changes made after construction take effect.
	/// </summary>
	public IEnumerable<string>? ValidCertificates
	{
		get;
		set;
	}

	/// <summary>
	/// A null port or mode leaves the client's own defaults; sslProtocols and clientCertificates
	/// are used only when encryption is not None.
	/// </summary>
	public FtpClientWrapper (string host, string user, string pwd, int? port = null, FtpDataConnectionType? mode = null, FtpEncryptionMode encryption = FtpEncryptionMode.None, System.Security.Authentication.SslProtocols sslProtocols = System.Security.Authentication.SslProtocols.None, IEnumerable<string>? validCertificates = null, IEnumerable<X509Certificate2>? clientCertificates = null)
	{
		ValidCertificates = validCertificates;

		this.credentials = new NetworkCredential (user, pwd);

		this.client = new FtpClient
		{
			Host = host,
			Credentials = this.credentials,
		};

		this.client.Config.EncryptionMode = encryption;

		if (encryption != FtpEncryptionMode.None)
		{
			this.client.Config.SslProtocols = sslProtocols;
			// When a certificate has no policy errors, the handler leaves e.Accept as the library
			// set it.
			this.client.ValidateCertificate += OnValidateCertificate;

			if (clientCertificates != null)
			{
				foreach (X509Certificate2 c in clientCertificates)
				{
					this.client.Config.ClientCertificates.Add (c);
				}
			}
		}

		if (mode.HasValue)
		{
			this.client.Config.DataConnectionType = mode.Value;
		}

		if (port.HasValue)
		{
			this.client.Port = port.Value;
		}
	}

	private void OnValidateCertificate (FluentFTP.Client.BaseClient.BaseFtpClient control, FtpSslValidationEventArgs e)
	{
		log.Debug ($"OnValidateCertificate mit e.PolicyErrors = {e.PolicyErrors}");

		if (e.PolicyErrors != System.Net.Security.SslPolicyErrors.None)
		{
			if (this.ValidCertificates != null)
			{
				// Acceptance needs an exact string match with the certificate's raw data string,
				// so an empty list rejects every certificate with errors.
				e.Accept = this.ValidCertificates.Any (c => c == e.Certificate.GetRawCertDataString ());
				log.Debug ($"accepting certificate {e.Certificate.GetRawCertDataString ()}: {e.Accept}");
			}
			else
			{
				log.Debug ($"rejecting certificate, no valid certificates configured");
				e.Accept = false;
			}
		}
	}

	public void Connect ()
	{
		// Skipping the call when already connected keeps a second Connect from opening a new
		// session.
		if (this.client.IsConnected == false)
		{
			this.client.Connect ();
		}
	}

	public void Disconnect ()
	{
		if (this.client.IsConnected)
		{
			this.client.Disconnect ();
		}
	}

	public Stream OpenRead (string path)
	{
		return client.OpenRead (path);
	}

	public System.Text.Encoding Encoding => client.Encoding;

	/// <summary>
	/// The config value is in milliseconds, so 15000 becomes a TimeSpan of 15 seconds.
	/// </summary>
	public TimeSpan ConnectTimeout => TimeSpan.FromMilliseconds (client.Config.ConnectTimeout);
	
	public Stream OpenWrite (string path)
	{
		return client.OpenWrite (path);
	}

	public FtpReply GetReply ()
	{
		return client.GetReply ();
	}

	public string[] GetNameListing ()
	{
		return client.GetNameListing ();
	}

	public string[] GetNameListing (string path)
	{
		return client.GetNameListing (path);
	}

	public void SetWorkingDirectory (string path)
	{
		client.SetWorkingDirectory (path);
	}

	public string GetWorkingDirectory ()
	{
		return client.GetWorkingDirectory ();
	}

	public long GetFileSize (string path)
	{
		return client.GetFileSize (path);
	}

	public DateTime GetModifiedTime (string path)
	{
		return client.GetModifiedTime (path);
	}

	public void DeleteFile (string path)
	{
		client.DeleteFile (path);
	}

	public void DeleteDirectory (string path)
	{
		client.DeleteDirectory (path);
	}

	public bool DirectoryExists (string path)
	{
		return client.DirectoryExists (path);
	}

	public bool FileExists (string path)
	{
		return client.FileExists (path);
	}

	public void CreateDirectory (string path)
	{
		client.CreateDirectory (path);
	}

	public void Rename (string path, string dest)
	{
		client.Rename (path, dest);
	}

	public bool IsDisposed => isDisposed;

	public void Dispose ()
	{
		Dispose (true);
		GC.SuppressFinalize (this);
	}

	protected virtual void Dispose (bool disposing)
	{
		// Calls with disposing false and any call after the first return here, so the client is
		// disposed at most once.
		if (isDisposed || !disposing)
		{
			return;
		}

		// cleanup
		this.client?.Dispose ();

		isDisposed = true;
	}
}
