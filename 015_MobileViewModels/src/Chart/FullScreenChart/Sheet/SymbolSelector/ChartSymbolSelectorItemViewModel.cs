/*
 * Provides the row view model for one symbol in the chart's symbol picker, along with the factory
 * that creates these rows. A row shows the symbol's name and whether it is the current value of
 * the shared ISymbolContext, and it re-evaluates that flag on every ValueChanged. Clicking a row
 * makes its symbol current, records the name among recent symbols and closes the sheet by setting
 * SelectedSheetContext to null. The factory holds the shared services, so callers pass only the
 * symbol and the two contexts.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.RecentSymbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector
{
    public sealed class ChartSymbolSelectorItemViewModel : ViewModel, IChartSymbolSelectorItemViewModel
    {
        #region Construction

        public ChartSymbolSelectorItemViewModel(ISymbol symbolModel,
                                                ISymbolContext symbolContext,
                                                IThreadSafeChartContext threadSafeChartContext,
                                                IRecentSymbolsPersistenceService recentSymbolsPersistenceService,
                                                IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _symbolModel = symbolModel;
            _symbolContext = symbolContext;
            _threadSafeChartContext = threadSafeChartContext;
            _recentSymbolsPersistenceService = recentSymbolsPersistenceService;

            // No refresh is wired for the title, unlike the selection flag.
            _title = CalculatedFields.CreateCalculatedField(this, nameof (SymbolName), () => _symbolModel.Name);
            // True only when the context's value equals this row's symbol under the == operator.
            _isSelected = CalculatedFields.CreateCalculatedField(this, nameof (IsSelected), () => _symbolContext.Value == _symbolModel);

            ClickCommand = mobileRelayCommandFactory.Create(ExecuteClick);
            // Every row subscribes to the shared context, which keeps the row reachable until
            // Dispose unsubscribes it, so undisposed rows keep receiving refreshes.
            _symbolContext.ValueChanged += _isSelected.Refresh;
        }

        #endregion

        #region IChartSymbolSelectorItemViewModel Implementation

        public string SymbolName => _title.Value;
        public bool IsSelected => _isSelected.Value;
        public IMobileCommand ClickCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The context is set first, which makes every subscribed row refresh its IsSelected flag;
        /// the sheet is closed only after the symbol is stored in recents.
        /// </summary>
        private void ExecuteClick()
        {
            _symbolContext.Value = _symbolModel;
            _recentSymbolsPersistenceService.Add(_symbolModel.Name);
            _threadSafeChartContext.SelectedSheetContext.SetValue(null);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// ClickCommand is disposed explicitly because it is not added to CompositeDisposable.
        /// </summary>
        public override void Dispose()
        {
            _symbolContext.ValueChanged -= _isSelected.Refresh;
            ClickCommand.Dispose();
            base.Dispose();
        }

        #endregion

        readonly ICalculatedField<bool> _isSelected;
        readonly IRecentSymbolsPersistenceService _recentSymbolsPersistenceService;
        readonly ISymbolContext _symbolContext;
        readonly ISymbol _symbolModel;
        readonly IThreadSafeChartContext _threadSafeChartContext;
        readonly ICalculatedField<string> _title;
    }

    [Export(typeof (IChartSymbolSelectorItemViewModelFactory))]
    public sealed class ChartSymbolSelectorItemViewModelFactory: IChartSymbolSelectorItemViewModelFactory
    {
        #region Construction

        public ChartSymbolSelectorItemViewModelFactory(IRecentSymbolsPersistenceService recentSymbolsPersistenceService, IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _recentSymbolsPersistenceService = recentSymbolsPersistenceService;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
        }

        #endregion

        #region IChartSymbolSelectorItemViewModelFactory Implementation

        /// <summary>
        /// Each call creates a new row, and the caller owns it and must dispose it.
        /// </summary>
        public IChartSymbolSelectorItemViewModel Create(ISymbol symbolModel, ISymbolContext symbolContext, IThreadSafeChartContext threadSafeChartContext)
        {
            return new ChartSymbolSelectorItemViewModel(symbolModel, symbolContext, threadSafeChartContext, _recentSymbolsPersistenceService, _mobileRelayCommandFactory);
        }

        #endregion

        readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
        readonly IRecentSymbolsPersistenceService _recentSymbolsPersistenceService;
    }
}
