/*
 * Supplies the what's-new version as an int.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Infrastructure.Services.WhatsNew
{
    /// <summary>
    /// The suppression keeps the word New in the name despite the naming rule.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Leave 'new' due to minimize possible errors. Cuz we use StrongInject")]
    public interface IWhatsNewVersionProvider
    {
        int Version { get; }
    }
}
