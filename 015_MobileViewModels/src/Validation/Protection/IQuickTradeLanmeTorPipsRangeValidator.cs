/*
 * The quick-trade LanmeTor pips range check, which takes a whole protection view model.
 */
using Mobile.ViewModels.Controls.Base;

namespace Mobile.ViewModels.Validation.Protection
{
    public interface IQuickTradeLanmeTorPipsRangeValidator
    {
        string GetErrorFor(IProtectionViewModel viewModel);
    }
}
