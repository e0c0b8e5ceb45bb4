/*
 * Builds and maintains the list of parameter sheet entries for the risk/reward drawing that is
 * currently selected on the chart, and rebuilds it each time the selected drawing id changes on
 * the main thread. A rebuild first tears down the previous entries: it unhooks their tap handlers,
 * removes their inner view models from propagated validation, disposes them and releases the entry
 * price and size instances for the currently selected drawing. It then asks the factory for fresh
 * entries and wires them the same way. Tapping an entry moves the selection flag to it. The list
 * stays empty until Initialize is called, and Dispose clears it and detaches from the context.
 */
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;
using System.Linq;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails
{
    public sealed class CalculationSettingsSheetViewModel: ViewModelWithPropagatedValidation, ICalculationSettingsSheetViewModel
    {
        #region Construction

        public CalculationSettingsSheetViewModel(IThreadSafeChartContext threadSafeChartContext,
                                                 IMainThreadDrawingRepository mainThreadDrawingRepository,
                                                 ISymbolContext symbolContext,
                                                 IRiskRewardCalculationSettingsParametersSheetElementCollectionFactory parametersSheetElementCollectionFactory,
                                                 IValidationAdapterFactory validationAdapterFactory,
												 IRiskRewardEntryPriceSizeParameterService entryPriceSizeService)
            : base(validationAdapterFactory)
        {
            _threadSafeChartContext = threadSafeChartContext;
            _mainThreadDrawingRepository = mainThreadDrawingRepository;
            _symbolContext = symbolContext;
            _parametersSheetElementCollectionFactory = parametersSheetElementCollectionFactory;
            _entryPriceSizeService = entryPriceSizeService;

            // The handler is attached here, but the list is only filled on the first change or on
            // Initialize, whichever comes first.
            _threadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread += RefreshParameters;

            _parameterViewModelCollection = new FastObservableCollection<IDrawingParametersSheetParameterViewModel>();
            // Parameters is a UI-thread view over the same backing collection, so every change
            // goes through _parameterViewModelCollection.
            Parameters = _parameterViewModelCollection.AsUIThreadCollection();
        }

        #endregion

        #region ICalculationSettingsSheetViewModel Implementation

        public void Initialize()
        {
            RefreshParameters();
        }

        public UIThreadCollection<IDrawingParametersSheetParameterViewModel> Parameters { get; }

        /// <summary>
        /// With no explicit selection the getter falls back to the first entry, so it yields null
        /// only when the list is empty.
        /// </summary>
        public IDrawingParametersSheetParameterViewModel? SelectedParameter { 	get => _selectedParameter ?? _parameterViewModelCollection.FirstOrDefault();
			private set => SetProperty(ref _selectedParameter, value); }

        #endregion

        #region Methods

		/// <summary>
		/// Returns null when nothing is selected, when no drawing has the selected id, or when the
		/// matching drawing is not a risk/reward drawing.
		/// </summary>
		IMainThreadRiskRewardDrawing? GetSelectedDrawing()
		{
			return _mainThreadDrawingRepository.Items.FirstOrDefault(d => d.InstanceId == _threadSafeChartContext.SelectedDrawingIdContext.MainThreadValue) is
						   IMainThreadRiskRewardDrawing riskRewardDrawing
					   ? riskRewardDrawing
					   : null;
		}

        void RefreshParameters()
        {
            var selectedDrawing = GetSelectedDrawing();
            // Clearing runs before the null check, so selecting a non-risk/reward drawing or
            // deselecting leaves an empty list rather than stale entries.
            ClearParameters();
            if (selectedDrawing is null)
                return;

             // ToArray materializes the factory output once, so the instances that get wired are
             // the same ones that are added to the collection.
             var parameters = _parametersSheetElementCollectionFactory.Create(selectedDrawing, _symbolContext, _threadSafeChartContext.ChartOptionContext).ToArray();

             foreach (var parameter in parameters)
             {
                 // Each entry must also implement the base interface; any entry that does not
                 // throws an InvalidCastException here.
                 var p = (IDrawingParametersSheetParameterViewModelBase)parameter;

                 p.Tapped += ParameterViewModelOnTapped;
                 // Only contained parameters that support validation join propagated validation;
                 // the outer entry itself is not registered.
                 foreach (var innerParameter in p.ContainedParameters)
                 {
                     if (innerParameter is IViewModelWithValidation viewModel)
                         AddChildrenForValidation(viewModel);
                 }
             }

            _parameterViewModelCollection.AddRange(parameters);
            // Only the property is set here; the first entry's IsSelected flag is not touched by
            // this step.
            SelectedParameter = _parameterViewModelCollection.FirstOrDefault();
        }

        void ClearParameters()
        {
            // Resetting the explicit selection makes the getter fall back to the first remaining
            // entry until the collection is emptied below.
            SelectedParameter = null;

			var drawing = GetSelectedDrawing();
			if (drawing != null)
			{
				_entryPriceSizeService.RemoveEntryPriceInstance(drawing);
				_entryPriceSizeService.RemoveSizeInstance(drawing);
			}

            // Mirrors the wiring in RefreshParameters step for step; skipping any part would leave
            // tap handlers or validation children attached to discarded entries.
            foreach (var parameter in _parameterViewModelCollection)
			{
				var p = (IDrawingParametersSheetParameterViewModelBase)parameter;
				p.Tapped -= ParameterViewModelOnTapped;
				foreach (var innerParameter in p.ContainedParameters)
				{
					if (innerParameter is IViewModelWithValidation viewModel)
						RemoveChildrenFromValidation(viewModel);
				}

				parameter.DisposeIfDisposable();
			}
            _parameterViewModelCollection.Clear();
        }

        /// <summary>
        /// The tapped entry must implement IDrawingParametersSheetParameterViewModel for the cast
        /// below. Tapping the entry that is already selected does nothing, and that includes the
        /// fallback first entry.
        /// </summary>
        void ParameterViewModelOnTapped(IDrawingParametersSheetParameterViewModelBase sheetParameterViewModel)
        {
            if (SelectedParameter == sheetParameterViewModel)
                return;
            if (SelectedParameter != null)
            {
                SelectedParameter.IsSelected  = false;
            }
            SelectedParameter = (IDrawingParametersSheetParameterViewModel)sheetParameterViewModel;
            SelectedParameter.IsSelected  = true;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Clearing runs while the subscription and repository are still in place, and the base is
        /// disposed last.
        /// </summary>
        public override void Dispose()
        {
            ClearParameters();
            _threadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread-= RefreshParameters;
            base.Dispose();
        }

        #endregion

        readonly IRiskRewardEntryPriceSizeParameterService _entryPriceSizeService;
        readonly IMainThreadDrawingRepository _mainThreadDrawingRepository;
        readonly IRiskRewardCalculationSettingsParametersSheetElementCollectionFactory _parametersSheetElementCollectionFactory;
        readonly FastObservableCollection<IDrawingParametersSheetParameterViewModel> _parameterViewModelCollection;
        readonly ISymbolContext _symbolContext;
        readonly IThreadSafeChartContext _threadSafeChartContext;
        IDrawingParametersSheetParameterViewModel? _selectedParameter;
    }
}
