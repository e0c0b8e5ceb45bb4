/*
 * The quick-trade stop loss pips range check, which takes a whole protection view model.
 */
using Mobile.ViewModels.Controls.Base;

namespace Mobile.ViewModels.Validation.Protection
{
    public interface IQuickTradeStopLossPipsRangeValidator
    {
        string GetErrorFor(IProtectionViewModel viewModel);
    }
}
