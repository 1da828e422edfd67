using System;

namespace Utilities.IO;

/// <summary>The kinds of file system access an operation does (see <see cref="FileUtils.IsIOExeption"/>).</summary>
[Flags]
public enum FileSystemOperations
{
    None = 0,
    ReadFile = 1,
    WriteFile = 2,
    DeleteFile = 4,
    AllFileOperations = ReadFile | WriteFile | DeleteFile,
    ReadDirectory = 8,
    CreateDirectory = 16,
    DeleteDirectory = 32,
    AllDirectoryOperations = ReadDirectory | CreateDirectory | DeleteDirectory
}

/// <summary>The change events <see cref="BufferedFileSystemWatcher"/> buffers.</summary>
[Flags]
public enum BufferedChangeTypes
{
    None = 0,
    Changed = 1,
    Created = 2,
    Deleted = 4,
    Renamed = 8,
    All = Changed | Created | Deleted | Renamed
}
