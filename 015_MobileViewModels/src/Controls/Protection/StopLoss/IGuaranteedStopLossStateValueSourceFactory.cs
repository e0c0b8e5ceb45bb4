/*
 * Builds guaranteed stop loss state sources from a source of the allowed flag, with a separate
 * factory method for modifying an existing position.
 */
namespace Mobile.ViewModels.Controls.Protection.StopLoss;

public interface IGuaranteedStopLossStateValueSourceFactory
{
    IGuaranteedStopLossStateValueSource Create(
        IIsGuaranteedStopLossAllowedValueSource isGuaranteedStopLossAllowedValueSource);

    IGuaranteedStopLossStateValueSource CreateForModifyPosition(
        IIsGuaranteedStopLossAllowedValueSource isGuaranteedStopLossAllowedValueSource);
}
