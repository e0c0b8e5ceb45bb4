/*
 * Accepts stop-loss pips from -500000 to -0.1 inclusive and returns an empty string when valid.
 * The upper bound is checked first: 0 or -0.05 gives the maximum text showing -0.1, and -600000
 * gives the minimum text.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.Base;

namespace Mobile.ViewModels.Validation.Protection
{
    [Export(typeof(IQuickTradeStopLossPipsRangeValidator))]
    public class QuickTradeStopLossPipsRangeValidator : IQuickTradeStopLossPipsRangeValidator
    {
        private const decimal ProtectionStep = 0.1m;
        private const decimal MinimumValue = -500000m;

        public string GetErrorFor(IProtectionViewModel viewModel)
        {
            if (viewModel.PipsValue > -ProtectionStep)
            {
                return string.Format(MobileStrings.TheMaximumValueIs_0, -ProtectionStep);
            }

            if (viewModel.PipsValue < MinimumValue)
            {
                return string.Format(MobileStrings.TheMinimumValueIs_0, MinimumValue);
            }

            return string.Empty;
        }
    }
}
