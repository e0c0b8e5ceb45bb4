using System;
using System.Globalization;
using System.IO;
using Core.Container;

namespace Mobile.Infrastructure.FileManagement
{
    /// <summary>
    /// Describes the free space of the drives that hold the app data and cache folders, and the
    /// memory the process uses, for logs written after a failed save.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IFreeMemoryLogger))]
    public sealed class FreeMemoryLogger : IFreeMemoryLogger
    {
        private const double BytesInMegabyte = 1024 * 1024;

        private readonly IAppDataDirectoryProvider _appDataDirectoryProvider;

        public FreeMemoryLogger(IAppDataDirectoryProvider appDataDirectoryProvider)
        {
            _appDataDirectoryProvider = appDataDirectoryProvider;
        }

        public string FormatForLog()
        {
            var memoryInfo = GC.GetGCMemoryInfo();
            return "Free space: app data " + FormatFreeSpace(_appDataDirectoryProvider.AppDataDirectory)
                   + ", cache " + FormatFreeSpace(_appDataDirectoryProvider.CacheDirectory)
                   + ". Memory: managed " + FormatMegabytes(GC.GetTotalMemory(false))
                   + ", working set " + FormatMegabytes(Environment.WorkingSet)
                   + ", available " + FormatMegabytes(memoryInfo.TotalAvailableMemoryBytes);
        }

        /// <summary>
        /// Never throws: a folder whose drive cannot be read is reported with the reason instead.
        /// </summary>
        private static string FormatFreeSpace(string directory)
        {
            if (string.IsNullOrEmpty(directory))
            {
                return "unknown (no folder)";
            }

            try
            {
                var driveInfo = new DriveInfo(Path.GetFullPath(directory));
                return FormatMegabytes(driveInfo.AvailableFreeSpace) + " of " + FormatMegabytes(driveInfo.TotalSize);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or ArgumentException)
            {
                return "unknown (" + exception.GetType().Name + ": " + exception.Message + ")";
            }
        }

        private static string FormatMegabytes(long bytes)
        {
            return (bytes / BytesInMegabyte).ToString("0.0", CultureInfo.InvariantCulture) + " MB";
        }
    }
}
