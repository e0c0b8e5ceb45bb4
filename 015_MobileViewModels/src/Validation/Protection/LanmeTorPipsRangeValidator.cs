/*
 * Checks a LanmeTor pips value against the range 0.1 to 500000 inclusive and returns an empty
 * string when it fits. Above the maximum it returns a fixed numeric message. Below the minimum it
 * asks the message provider, passing the trade side read from the context at call time and the
 * isMarket flag fixed at construction.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Validation.Protection
{
    [Export(typeof(ILanmeTorPipsRangeValidator), InstanceKind.Container)]
    public class LanmeTorPipsRangeValidator : ILanmeTorPipsRangeValidator
    {
        private const decimal ProtectionStep = 0.1m;
        private const decimal MaximumValue = 500000m;

        private readonly bool _isMarket;
        private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
        private readonly IContext<TradeSide> _tradeSideContext;

        public LanmeTorPipsRangeValidator(IContext<TradeSide> tradeSideContext,
                                            bool isMarket,
                                            IProtectionValidationMessageProvider protectionValidationMessageProvider)
        {
            _tradeSideContext = tradeSideContext;
            _isMarket = isMarket;
            _protectionValidationMessageProvider = protectionValidationMessageProvider;
        }

        public string GetErrorFor(decimal pipsValue)
        {
            if (pipsValue > MaximumValue)
            {
                return string.Format(MobileStrings.TheMaximumValueIs_0, MaximumValue);
            }

            // 0.05 fails here, while 0.1 and 500000 both pass. Zero and negative values also take
            // this branch.
            if (pipsValue < ProtectionStep)
            {
                return _protectionValidationMessageProvider.GetLanmeTorMinimumValueErrorMessage(_tradeSideContext.Value, _isMarket);
            }

            return string.Empty;
        }
    }
}
