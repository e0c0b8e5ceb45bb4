/*
 * Holds a startup link that can be set by trying, and reset.
 */
namespace Mobile.ViewModels.Services.Navigation
{
    public interface IStartupLinkProvider
    {
        void TryToSetLink(string? link);
        void ResetLink();
        string? Link { get; }
    }
}
