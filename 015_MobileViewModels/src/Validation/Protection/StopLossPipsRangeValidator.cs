/*
 * Accepts stop-loss pips between -500000 and -0.1 inclusive, so only negative pips distances pass,
 * and returns an empty string when valid. Values above -0.1 get their text from the message
 * provider, using the current trade side from the context and the isMarket flag fixed at
 * construction. Values below -500000 get a fixed numeric text.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Validation.Protection
{
    [Export(typeof(IStopLossPipsRangeValidator), InstanceKind.Container)]
    public sealed class StopLossPipsRangeValidator : MemoryTrackingObject, IStopLossPipsRangeValidator
    {
        private const decimal ProtectionStep = 0.1m;
        private const decimal MinimumValue = -500000m;

        private readonly bool _isMarket;
        private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
        private readonly IContext<TradeSide> _tradeSideContext;

        public StopLossPipsRangeValidator(IContext<TradeSide> tradeSideContext,
                                          bool isMarket,
                                          IProtectionValidationMessageProvider protectionValidationMessageProvider)
        {
            _tradeSideContext = tradeSideContext;
            _isMarket = isMarket;
            _protectionValidationMessageProvider = protectionValidationMessageProvider;
        }

        public string GetErrorFor(decimal pipsValue)
        {
            // Zero, positive values and -0.05 all land here, while -0.1 itself passes.
            if (pipsValue > -ProtectionStep)
            {
                return _protectionValidationMessageProvider.GetStopLossMaximumValueErrorMessage(_tradeSideContext.Value, _isMarket);
            }

            if (pipsValue < MinimumValue)
            {
                return string.Format(MobileStrings.TheMinimumValueIs_0, MinimumValue);
            }

            return string.Empty;
        }
    }
}
