/*
 * Sets up the shared market range editor for quick-trade settings. It binds the persisted memento
 * to the quick-trade validator and marks the editor as always available, with a range from zero up
 * to a computed ceiling.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Base.MarketRange;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Settings.QuickTrade.Validation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    [Export(typeof(IQuickTradeMarketRangeViewModel))]
    public class QuickTradeMarketRangeViewModel : MarketRangeViewModelBase, IQuickTradeMarketRangeViewModel
    {
        public QuickTradeMarketRangeViewModel(QuickTradeMarketRangeMemento memento,
            IValidationAdapterFactory validationAdapterFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
            : base(memento,
                QuickTradeMarketRangeViewModelValidator.Instance,
                validationAdapterFactory,
                mobileRelayCommandFactory)
        {
        }

        public override bool IsAvailable => true;

        /// <summary>
        /// Worked value: int.MaxValue is 2147483647, which divided by 10^6 gives 2147.483647 and
        /// truncates to 2147.
        /// </summary>
        public override decimal MaxValue =>
            decimal.Truncate(int.MaxValue / (decimal)Math.Pow(10d, 6d));

        public override decimal MinValue => decimal.Zero;
    }
}
