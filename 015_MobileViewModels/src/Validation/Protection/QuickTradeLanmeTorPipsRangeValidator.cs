/*
 * Range check on a quick-trade protection view model's pips value, accepting 0.1 to 500000
 * inclusive and returning an empty string when valid. Unlike LanmeTorPipsRangeValidator, both
 * failures use fixed numeric texts with no trade-side wording.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.Base;

namespace Mobile.ViewModels.Validation.Protection
{
    [Export(typeof(IQuickTradeLanmeTorPipsRangeValidator))]
    public class QuickTradeLanmeTorPipsRangeValidator : IQuickTradeLanmeTorPipsRangeValidator
    {
        private const decimal ProtectionStep = 0.1m;
        private const decimal MaximumValue = 500000m;

        public string GetErrorFor(IProtectionViewModel viewModel)
        {
            if (viewModel.PipsValue > MaximumValue)
            {
                return string.Format(MobileStrings.TheMaximumValueIs_0, MaximumValue);
            }

            if (viewModel.PipsValue < ProtectionStep)
            {
                return string.Format(MobileStrings.TheMinimumValueIs_0, ProtectionStep);
            }

            return string.Empty;
        }
    }
}
