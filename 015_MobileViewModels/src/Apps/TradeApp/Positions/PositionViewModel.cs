/*
 * Presents one trading position as a bindable row. It copies the symbol name, wraps symbol status
 * and entry time in thread-safe value sources, and exposes side, price, net profit and its sign as
 * calculated fields tied to their property names. Position updates refresh side and price, rebuild
 * the size view model and raise change for all properties, while profit changes and deposit-asset
 * readiness refresh only the two profit fields. Selection goes through the tablet full-screen
 * chart context, which the select command writes and IsSelected reads back. Dispose runs once and
 * removes each of the four handlers the constructor attaches before disposing the commands and
 * value sources.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Commands.Positions;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Positions
{
    [Export(InstanceKind.Transient, typeof(IPositionViewModel), typeof(PositionViewModel))]
    public sealed class PositionViewModel : ViewModel, IPositionViewModel
    {
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly IFormattedSizeValueSourceViewModelFactory _formattedSizeValueSourceViewModelFactory;
        private readonly ICalculatedField<bool> _isSelectedField;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly INavigationService _navigationService;
        private readonly ICalculatedField<string> _netProfitField;
        private readonly ICalculatedField<ProfitSign> _netProfitSign;
        private readonly ICalculatedField<decimal> _price;
        private readonly ICalculatedField<TradeSide> _side;
        private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
        /// <summary>
        /// Set on the first Dispose call so that a second call returns before unsubscribing or
        /// disposing anything again.
        /// </summary>
        private bool _isDisposed;

        public PositionViewModel(
            INavigationCommandFactory navigationCommandFactory,
            IPosition position,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory,
            IFormattedSizeValueSourceViewModelFactory formattedSizeValueSourceViewModelFactory,
            INavigationService navigationService,
            IPositionTradingCommandsFactory positionTradingCommandsFactory,
            ITabletFullScreenChartContext tabletFullScreenChartContext,
            IMoneyFormatter moneyFormatter,
            IDepositAssetProvider depositAssetProvider,
            IMobileRelayCommandFactory relayCommandFactory
        )
        {
            Position = position;
            // These subscriptions keep this view model reachable from the position until Dispose
            // removes them.
            Position.Updated += PositionUpdated;
            Position.ProfitChanged += RefreshNetProfit;

            _formattedSizeValueSourceViewModelFactory = formattedSizeValueSourceViewModelFactory;
            _navigationService = navigationService;
            _tabletFullScreenChartContext = tabletFullScreenChartContext;
            _moneyFormatter = moneyFormatter;
            _depositAssetProvider = depositAssetProvider;

            // Only the thread-safe wrapper is kept, and Dispose releases it through SymbolStatus.
            var symbolStatus = symbolStatusValueSourceFactory.CreateValueSource(Position.Symbol);
            SymbolStatus = symbolStatus.ToThreadSafeViewModel();

            EntryTime = userOffsetTimeValueSourceFactory.CreateViewModel(Position.OpenTime);
            SymbolName = Position.SymbolName;

            // FormattedSize is still null here, so the null-conditional Dispose inside
            // RecreateSizeViewModel does nothing on this first call.
            RecreateSizeViewModel();

            _side = this.CreateCalculatedField(nameof(Side), () => Position.TradeSide);
            _netProfitField = this.CreateCalculatedField(nameof(NetProfit), CalculateNetProfit);
            _netProfitSign = this.CreateCalculatedField(nameof(NetProfitSign), () => Position.NetProfitSign);
            _price = this.CreateCalculatedField(nameof(Price), () => Position.EntryPrice);

            var commandExecutionContext = new PositionCommandExecutionContext();
            // Both close commands get the same button context string, while double and reverse
            // pass their own strings.
            const string buttonContext = "tradeWatch_Close";
            CloseSingleTapCommand = positionTradingCommandsFactory.CreateClosePositionSingleTapCommand(Position,
                commandExecutionContext, buttonContext, VwapCalculationMode.None);
            CloseDoubleTapCommand = positionTradingCommandsFactory.CreateClosePositionDoubleTapCommand(Position,
                commandExecutionContext, buttonContext, VwapCalculationMode.None);
            // Double and reverse ask first, and run on the same context as the close commands.
            DoubleCommand = positionTradingCommandsFactory.CreateDoublePositionConfirmationCommand(Position, commandExecutionContext, "tradeWatch_Double");
            ReverseCommand = positionTradingCommandsFactory.CreateReversePositionConfirmationCommand(Position, commandExecutionContext, "tradeWatch_Reverse");
            ShowPositionDetailsCommand = navigationCommandFactory.Create(ShowPositionDetails);
            SelectCommand = relayCommandFactory.Create(SelectTradeOnTabletChart, null, true);

            // Reads the chart context's selected item, and the SelectedItemChanged subscription
            // below keeps it current after selections made anywhere.
            _isSelectedField = this.CreateCalculatedField(nameof(IsSelected), CalculateIsSelected);
            _tabletFullScreenChartContext.SelectedItemChanged += OnSelectedItemEntityChanged;
            _depositAssetProvider.IsReadyChanged += RefreshNetProfit;
        }

        public IThreadSafeValueSourceViewModel<string> FormattedSize { get; private set; }
        public ProfitSign NetProfitSign => _netProfitSign.Value;

        public TradeSide Side => _side.Value;

        public string NetProfit => _netProfitField.Value;

        public string SymbolName { get; }

        public IThreadSafeValueSourceViewModel<DateTime?> EntryTime { get; }

        public IThreadSafeValueSourceViewModel<Mobile.Domain.Symbols.SymbolStatus.ISymbolStatus> SymbolStatus { get; }

        public decimal Price => _price.Value;

        public IPosition Position { get; }

        public IAsyncMobileCommand CloseSingleTapCommand { get; }

        public IAsyncMobileCommand CloseDoubleTapCommand { get; }

        public IAsyncMobileCommand DoubleCommand { get; }

        public IAsyncMobileCommand ReverseCommand { get; }

        public IMobileCommand ShowPositionDetailsCommand { get; }

        public IMobileCommand SelectCommand { get; }

        public bool IsSelected => _isSelectedField.Value;

        private string CalculateNetProfit()
        {
            // Returns a dash placeholder when the profit is unknown or the deposit asset is not
            // ready, because the digit count comes from the deposit asset; for example, a profit
            // of 12.5 with an asset of 2 digits reaches the formatter as (12.5, 2).
            if (!Position.Profits.NetProfit.HasValue || !_depositAssetProvider.IsReady)
                return "—";

            decimal netProfit = Position.Profits.NetProfit.Value;
            
            return _moneyFormatter.FormatWithPrecision(netProfit, _depositAssetProvider.DepositAsset.Info.Digits);
        }

        private void OnSelectedItemEntityChanged()
        {
            _isSelectedField.Refresh();
        }

        private void SelectTradeOnTabletChart()
        {
            _tabletFullScreenChartContext.SelectItem(Position.Symbol, Position);
        }

        /// <summary>
        /// Compares by reference, so only this exact position object counts as selected.
        /// </summary>
        private bool CalculateIsSelected() => _tabletFullScreenChartContext.SelectedItem == Position;

        private void ShowPositionDetails()
        {
            // Selects the position on the tablet chart first, then pushes the modify screen with
            // the position id and symbol name.
            SelectTradeOnTabletChart();
            ModifyPositionTabbedViewModelParameters parameters = new ModifyPositionTabbedViewModelParameters
            {
                PositionId = Position.Id,
                SymbolName = SymbolName
            };
            _navigationService.Push(typeof(ModifyPositionTabbedViewModel), parameters);
        }

        /// <summary>
        /// Shared by ProfitChanged and IsReadyChanged, since either can change both the formatted
        /// text and the sign.
        /// </summary>
        private void RefreshNetProfit()
        {
            _netProfitField.Refresh();
            _netProfitSign.Refresh();
        }

        /// <summary>
        /// The event argument is ignored; the held Position is read instead.
        /// </summary>
        private void PositionUpdated(IPosition position)
        {
            _side.Refresh();
            _price.Refresh();
            RecreateSizeViewModel();
            // Also covers FormattedSize, which has no calculated field of its own to raise its
            // change.
            RaiseAllPropertiesChanged();
        }

        private void RecreateSizeViewModel()
        {
            // The old size source is disposed before being replaced, so only one is live at a
            // time.
            FormattedSize?.Dispose();
            FormattedSize = _formattedSizeValueSourceViewModelFactory.Create(Position.Symbol,
                Position.Size);
        }

        public override void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;

            Position.Updated -= PositionUpdated;
            Position.ProfitChanged -= RefreshNetProfit;
            _tabletFullScreenChartContext.SelectedItemChanged -= OnSelectedItemEntityChanged;
            _depositAssetProvider.IsReadyChanged -= RefreshNetProfit;

            ShowPositionDetailsCommand.Dispose();
            CloseSingleTapCommand.Dispose();
            CloseDoubleTapCommand.Dispose();
            DoubleCommand.Dispose();
            ReverseCommand.Dispose();
            SelectCommand.Dispose();

            FormattedSize?.Dispose();
            SymbolStatus.Dispose();
            EntryTime.Dispose();

            // The base class is disposed last, after all handlers and owned objects are released.
            base.Dispose();
        }
    }
}
