/*
 * Dialog that lets the user choose between point-by-point drawing and drawings that appear with a
 * default shape and size. Two commands toggle IsDrawingShapeSelected and refresh the calculated
 * description text. The submit command writes the choice into the chart options, marks the dialog
 * as shown through the switcher persistence service, and closes the dialog through navigation. No
 * cancel command is offered, so submitting is the way out.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher
{
    [Export(InstanceKind.FactoryMethod, typeof(IChartDrawingsSetUpSwitcherViewModel))]
    public class ChartDrawingsSetUpSwitcherViewModel : DialogViewModelBase, IChartDrawingsSetUpSwitcherViewModel
    {
        private readonly ICalculatedField<string> _descriptionText;
        /// <summary>
        /// Set on the first submit; later submit invocations return a completed task without
        /// touching settings or navigation again.
        /// </summary>
        private bool _closed;
        private readonly IThreadSafeField<bool> _isDrawingShapeSelected;

        public ChartDrawingsSetUpSwitcherViewModel(
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            IChartSettingsPersistenceService chartSettingsPersistenceService,
            IChartDrawingsSetUpSwitcherPersistenceService chartDrawingsSetUpSwitcherPersistenceService,
            INavigationService navigationService)
        {
            // Starts true, so the point-by-point choice is preselected and the description matches
            // it before any tap.
            _isDrawingShapeSelected =
                ThreadSafeFields.CreateMutable<bool>(this, defaultValue: true);

            _descriptionText = CalculatedFields.CreateCalculatedField(this, nameof(DescriptionText),
                () => IsDrawingShapeSelected
                    ? MobileStrings.PointByPointDrawingsSetUpToDesiredShape
                    : MobileStrings.DrawingsDefaultShapeAndSizeAppearOnTheChart);

            DrawingShapeCommand = mobileRelayCommandFactory.Create(() =>
            {
                IsDrawingShapeSelected = true;
                // Refresh follows the flag change so that DescriptionText is recomputed from the
                // new value.
                _descriptionText.Refresh();
            });

            DefaultShapeCommand = mobileRelayCommandFactory.Create(() =>
            {
                IsDrawingShapeSelected = false;
                _descriptionText.Refresh();
            });

            SubmitCommand =
                asyncMobileRelayCommandFactory.Create(() =>
                {
                    if (_closed)
                    {
                        return Task.CompletedTask;
                    }

                    _closed = true;
                    // Only the PointByPointDrawing bit is changed: |= adds it and &= ~ removes it,
                    // leaving every other ChartOption bit in Options as it was.
                    if (IsDrawingShapeSelected)
                    {
                        chartSettingsPersistenceService.Options |= ChartOption.PointByPointDrawing;
                    }
                    else
                    {
                        chartSettingsPersistenceService.Options &= ~ChartOption.PointByPointDrawing;
                    }

                    // Marked before closing, so the dialog service will not push this dialog
                    // again.
                    chartDrawingsSetUpSwitcherPersistenceService.IsShown = true;
                    navigationService.TryDisposeAndClose(this);
                    
                    return Task.CompletedTask;
                });
        }

        public override string Title => MobileStrings.Select;

        public override string AnalyticScreenId => "ChartDrawingSetUpSwitcherDialog";

        public string DescriptionText => _descriptionText.Value;

        public bool IsDrawingShapeSelected
        {
            get => _isDrawingShapeSelected.Get();
            private set => _isDrawingShapeSelected.Set(value);
        }

        public IMobileCommand DrawingShapeCommand { get; }

        public IMobileCommand DefaultShapeCommand { get; }

        /// <summary>
        /// Null means the dialog exposes no cancel action.
        /// </summary>
        public IAsyncMobileRelayCommand? CancelCommand => null;

        public IAsyncMobileRelayCommand SubmitCommand { get; }

        public override void Dispose()
        {
            DrawingShapeCommand.Dispose();
            DefaultShapeCommand.Dispose();
            SubmitCommand.Dispose();
            _isDrawingShapeSelected.Dispose();

            base.Dispose();
        }
    }
}
