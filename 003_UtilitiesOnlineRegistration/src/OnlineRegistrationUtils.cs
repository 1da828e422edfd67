using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Mono.Unix.Native;

namespace Utilities.OnlineRegistration
{
  /// <summary>
  /// The machine and version facts that a validation code is checked against.
  /// </summary>
  public static class OnlineRegistrationUtils
  {
    /// <summary>
    /// The serial number that the file system holding root got when it was formatted. On Windows
    /// it is the volume serial of the drive as eight hex digits, e.g. "1A2B3C4D". On Unix a drive
    /// root such as @"C:\" stands for "/", and the serial is the UUID of the file system mounted
    /// there, named as in /dev/disk/by-uuid (for FAT the same "1A2B-3C4D" Windows shows). Where
    /// that list is missing (no udev, e.g. in a container) it is the file system ID the kernel
    /// reports, which ext4, xfs and btrfs derive from that UUID; `stat -f -c %i /` shows the same.
    /// An empty string when none can be read.
    /// </summary>
    public static string GetDriveSerialNumber(string root)
    {
      if (Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX)
      {
        return GetVolumeInformation(root, null, 0, out var volumeSerial, out _, out _, null, 0) ? volumeSerial.ToString("X8", CultureInfo.InvariantCulture) : string.Empty;
      }

      var path = (root.Length >= 2 && root[1] == ':' ? root.Substring(2) : root).Replace('\\', '/');
      path = path.Length == 0 ? "/" : path;

      if (Syscall.stat(path, out var stat) != 0)
      {
        return string.Empty;
      }

      if (Directory.Exists("/dev/disk/by-uuid"))
      {
        foreach (var link in Directory.GetFiles("/dev/disk/by-uuid"))
        {
          // stat follows the link to the device node, whose device number is that of the mount.
          if (Syscall.stat(link, out var device) == 0 && device.st_rdev == stat.st_dev)
          {
            return Path.GetFileName(link);
          }
        }
      }

      // glibc puts the kernel's first fsid word low; `stat -f` shows it high, as done here.
      return Syscall.statvfs(path, out var fs) == 0 ? ((fs.f_fsid << 32) | (fs.f_fsid >> 32)).ToString("x", CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>
    /// A serial starts with the version it is good for as six digits, two each for version, sub
    /// version and build (e.g. "020100" for 02.01.00), and is valid for that version and any
    /// earlier one. A serial without those digits, such as the placeholder "______DRAVOTIX", is
    /// valid for none.
    /// </summary>
    public static bool ValidateVersion(string serial, int versionsNummer, int subVersionsNummer, int buildNummer)
    {
      return serial != null && serial.Length >= 6
        && int.TryParse(serial.Substring(0, 6), NumberStyles.None, CultureInfo.InvariantCulture, out var serialVersion)
        && serialVersion >= (versionsNummer * 100 + subVersionsNummer) * 100 + buildNummer;
    }

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, int volumeNameSize, out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags, StringBuilder fileSystemNameBuffer, int fileSystemNameSize);
  }
}
