/*
 * Icons an alert message can show.
 */
namespace Mobile.ViewModels.Controls.Alerts;

public enum AlertMessageIcon
{
    MagnetDisabled,
    MagnetWeak,
    MagnetStrong,
    Pinned,
    Unpinned,
    TP,
    SL,
    Buy,
    Sell,
    GreenCheckMark,
    /// <summary>
    /// CheckMark is an alias of GreenCheckMark (both 9), so the two compare equal and ErrorRound
    /// follows at 10.
    /// </summary>
    CheckMark = GreenCheckMark,
    ErrorRound,
    Ban,
    TriangleWarning,
    TriangleWarningWhite,
    TriangleError,
    TriangleCheckMark,
    TriangleBan,
    TriangleFilledOut,
    Copy
}
