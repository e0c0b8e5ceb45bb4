/*
 * Copies a text string to the clipboard.
 */
namespace Mobile.ViewModels.Services;

public interface ICopyTextToClipboardService
{
    void CopyToClipboard(string text);
}
