/*
 * Shared base for entry-price markers. It subscribes to the position's Updated event and keeps
 * price and trade side as calculated fields, which are re-read from the position on each update.
 * It builds a details view model through the supplied factory and takes its colors from the
 * panel's chart context. Subclasses supply TimeInUtc and may extend OnPositionUpdated.
 * Construction is asserted to be on the main thread. Dispose detaches the handler and disposes the
 * details view model that this instance created.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

public abstract class PositionEntryPriceViewModelBase : ViewModel, IPositionEntryPriceViewModel
{
    private readonly ICalculatedField<double> _price;

    private readonly ICalculatedField<TradeSide> _tradeSide;
    protected readonly IPosition Position;

    protected PositionEntryPriceViewModelBase(
      IPosition position,
      IPanelContext panelContext,
      Func<IPosition, IPanelContext, IPositionDetailsViewModel> positionDetailsViewModelFactory)
    {
        ThreadAssert.IsMain();

        PanelContext = panelContext;
        Position = position;
        Position.Updated += OnPositionUpdated;

        _price = CalculatedFields.CreateCalculatedField(this, nameof(Price), GetPrice);
        _tradeSide = CalculatedFields.CreateCalculatedField(this, nameof(TradeSide), GetTradeSide);

        PositionDetails = positionDetailsViewModelFactory(Position, PanelContext);

        ColorsViewModel = PanelContext.ChartContext.ColorsViewModel;
    }

    public double Price => _price.Value;

    public TradeSide TradeSide => _tradeSide.Value;

    public IPositionDetailsViewModel PositionDetails { get; }

    public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

    public IPanelContext PanelContext { get; }

    public abstract DateTime? TimeInUtc { get; }

    /// <summary>
    /// Overrides must call this method so that price and trade side stay current; the open-position
    /// subclass calls it before refreshing its time.
    /// </summary>
    protected virtual void OnPositionUpdated(IPosition position)
    {
        _price.Refresh();
        _tradeSide.Refresh();
    }

    private double GetPrice()
    {
        // EntryPrice is converted to double, so the price field never holds null.
        return (double)Position.EntryPrice;
    }

    private TradeSide GetTradeSide()
    {
        return Position.TradeSide;
    }

    public override void Dispose()
    {
        Position.Updated -= OnPositionUpdated;

        PositionDetails.Dispose();

        base.Dispose();
    }
}
