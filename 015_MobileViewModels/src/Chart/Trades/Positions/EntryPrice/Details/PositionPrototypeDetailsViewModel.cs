/*
 * Shows details for a position prototype by passing the position and its formatting factories to
 * the shared details base, and always reports a collapsed state.
 */
namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details
{
    using Core.Container;
    using Mobile.Domain.Trading.Positions;
    using Mobile.ViewModels.Chart.Services;

    [Export(InstanceKind.Transient, typeof(IPositionPrototypeDetailsViewModel))]
    public class PositionPrototypeDetailsViewModel : PositionDetailsViewModelBase, IPositionPrototypeDetailsViewModel
    {
        /// <summary>
        /// Adds no logic of its own; every argument goes unchanged to the base constructor.
        /// </summary>
        public PositionPrototypeDetailsViewModel(
            IPosition position,
            IPipsFormatService pipsFormatService,
            IFormattedPositionSizeValueSourceFactory formattedPositionSizeValueSourceFactory,
            IProfitFormattedWithPrefixValueSourceFactory profitFormattedWithPrefixValueSourceFactory)
        : base(position, pipsFormatService, formattedPositionSizeValueSourceFactory, profitFormattedWithPrefixValueSourceFactory)
        {
        }

        /// <summary>
        /// Constant false, whatever the position holds.
        /// </summary>
        public bool IsExpanded => false;
    }
}
