/*
 * Wraps a URL with a QR parameter and returns the new string.
 */
namespace Mobile.ViewModels.Services;

public interface IQrLinkWrapper
{
    string WrapLinkWithQrParameter(string url);
}
