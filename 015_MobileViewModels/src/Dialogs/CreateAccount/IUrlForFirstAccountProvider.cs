/*
 * Disposable source of URLs for creating a first demo or live account; either URL may be null.
 */
namespace Mobile.ViewModels.Dialogs.CreateAccount;

public interface IUrlForFirstAccountProvider : IDisposable
{
    string? CreateFirstDemoAccountUrl { get; }
    string? CreateFirstLiveAccountUrl { get; }
}
