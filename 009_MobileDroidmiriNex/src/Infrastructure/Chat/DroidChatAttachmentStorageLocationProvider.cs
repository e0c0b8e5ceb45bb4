/*
 * Reads the path of the public Downloads directory once, at construction, and exposes it as
 * Location; Location is null when Android returns no directory.
 */
using Android.OS;
using Mobile.Domain.Chat.Attachments;

namespace Mobile.Droid.miriNex.Infrastructure.Chat;

public class DroidChatAttachmentStorageLocationProvider : IChatAttachmentStorageLocationProvider
{
    public DroidChatAttachmentStorageLocationProvider()
    {
        Location = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDownloads)?.AbsolutePath;
    }

    public string? Location { get; }
}
