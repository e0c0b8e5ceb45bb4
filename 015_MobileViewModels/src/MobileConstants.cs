/*
 * Compile-time constants shared by the view models.
 */
namespace Mobile.ViewModels;

public static class MobileConstants
{
    public const int PaddingTopOffsetInErrorText = 0x2;

    public const int MaximumCommentLengthForCreateOrder = 100;

    public const bool PersistLastShownAppKind = false;

    public const decimal MaximumPipsForLanmeTor = 500m * 1000;

    /// <summary>
    /// Mirrors the maximum, so 500 * 1000 gives a minimum of -500000.
    /// </summary>
    public const decimal MinimumPipsForStopLoss = -MaximumPipsForLanmeTor;
}
