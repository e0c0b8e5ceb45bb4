/*
 * Declares the calculation settings sheet: Initialize for the first fill, the entries in a
 * UI-thread collection and the selected entry, the same members
 * DrawingParametersSheetViewModelBase provides. It also includes validation, property change
 * notification and disposal.
 */
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails
{
    public interface ICalculationSettingsSheetViewModel : IViewModelWithValidation, IViewModel, INotifyPropertyChanged, IDisposable
    {
        void Initialize();
        UIThreadCollection<IDrawingParametersSheetParameterViewModel> Parameters { get; }
        IDrawingParametersSheetParameterViewModel? SelectedParameter { get; }
    }
}
