/*
 * Describes what the drawings setup switcher dialog binds to: its texts, which of two shape
 * options is selected, a command to pick each option, and asynchronous submit and cancel commands.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Navigation;
using Core.Binding.Core;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher
{
    public interface IChartDrawingsSetUpSwitcherViewModel : IDialogViewModel, IDisposable
    {
        string Title { get; }
        string AnalyticScreenId { get; }
        string DescriptionText { get; }
        bool IsDrawingShapeSelected { get; }
        IMobileCommand DrawingShapeCommand { get; }
        IMobileCommand DefaultShapeCommand { get; }
        /// <summary>
        /// CancelCommand is nullable, so the view must cope with a dialog that has no cancel
        /// action.
        /// </summary>
        IAsyncMobileRelayCommand? CancelCommand { get; }
        IAsyncMobileRelayCommand SubmitCommand { get; }
    }
}
