using System.Globalization;
using Core.Container;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

/// <summary>
/// Formats "name (size)", the size in B, KB or MB with at most one decimal, e.g. "photo.jpg (1.5 MB)".
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChatAttachmentInfoFormatter))]
public class ChatAttachmentInfoFormatter : IChatAttachmentInfoFormatter
{
    private const long BytesInKilobyte = 1024;
    private const long BytesInMegabyte = BytesInKilobyte * 1024;

    public string Format(string name, long sizeInBytes) => $"{name} ({FormatSize(sizeInBytes)})";

    private static string FormatSize(long sizeInBytes)
    {
        if (sizeInBytes < BytesInKilobyte)
        {
            return $"{sizeInBytes} B";
        }

        if (sizeInBytes < BytesInMegabyte)
        {
            return $"{((double)sizeInBytes / BytesInKilobyte).ToString("0.#", CultureInfo.CurrentCulture)} KB";
        }

        return $"{((double)sizeInBytes / BytesInMegabyte).ToString("0.#", CultureInfo.CurrentCulture)} MB";
    }
}
