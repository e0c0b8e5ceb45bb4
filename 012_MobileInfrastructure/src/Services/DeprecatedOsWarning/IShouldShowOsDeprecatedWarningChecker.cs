/*
 * One boolean that tells whether the deprecated operating system warning should appear.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Infrastructure.Services.DeprecatedOsWarning
{
    /// <summary>
    /// The suppression keeps the OS casing in the name despite the naming rule.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Leave OS due to minimize possible errors. Cuz we use StrongInject")]
    public interface IShouldShowOsDeprecatedWarningChecker
    {
        bool ShouldShow { get; }
    }
}
