/*
 * Base class for tools panels that act on one selected drawing of type TDrawing. Derived classes
 * call Subscribe, which listens to the chart context's selected drawing id and selected sheet.
 * Each id change looks the drawing up in the repository and subscribes to that drawing's
 * SettingsChanged, and both id and settings changes end in the derived RefreshCalculatedFields.
 * All subscriptions are added to CompositeDisposable, so they end when the view model is disposed.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings;

public abstract class ChartDrawingToolsPanelViewModel<TDrawing> : ViewModel, IChartDrawingToolsPanelViewModel
    where TDrawing : IMainThreadDrawing
{
    /// <summary>
    /// Holds the subscription to the current drawing's SettingsChanged; assigning a new one
    /// disposes the previous one, so settings changes of an earlier drawing no longer refresh this
    /// panel.
    /// </summary>
    private readonly SerialDisposable _currentDrawingSerialDisposable = new();

    protected ChartDrawingToolsPanelViewModel(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository)
    {
        ThreadSafeChartContext = threadSafeChartContext;
        MainThreadDrawingRepository = mainThreadDrawingRepository;
    }

    protected TDrawing? SelectedDrawing { get; private set; }

    protected IThreadSafeChartContext ThreadSafeChartContext { get; }

    protected IMainThreadDrawingRepository MainThreadDrawingRepository { get; }

    /// <summary>
    /// The constructor does not call this; derived classes must, and calling it twice would attach
    /// every handler twice.
    /// </summary>
    protected virtual void Subscribe()
    {
        _currentDrawingSerialDisposable.AddTo(CompositeDisposable);

        // FromEvent wraps the context event, so disposing the subscription also removes the
        // handler.
        Observable.
            FromEvent(handler => ThreadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread += handler, handler => ThreadSafeChartContext.SelectedDrawingIdContext.ChangedInMainThread -= handler).
            Subscribe(OnSelectedDrawingIdContextChanged).
            AddTo(CompositeDisposable);

        Observable.
            FromEvent(handler => ThreadSafeChartContext.SelectedSheetContext.ChangedInMainThread += handler, handler => ThreadSafeChartContext.SelectedSheetContext.ChangedInMainThread -= handler).
            Subscribe(OnSelectedSheetChanged).
            AddTo(CompositeDisposable);
    }

    protected virtual void OnSelectedDrawingIdContextChanged(Unit _)
    {
        // Stored before the refresh so RefreshCalculatedFields below already sees the new drawing.
        SelectedDrawing = GetSelectedDrawing();
        var drawing = SelectedDrawing;
        if (drawing != null)
        {
            _currentDrawingSerialDisposable.Disposable =
                Observable.
                    FromEvent<IMainThreadDrawing>(handler => drawing.SettingsChanged += handler, handler => drawing.SettingsChanged -= handler).
                    Subscribe(OnSelectedDrawingSettingsChanged);
        }

        RefreshCalculatedFields();
    }

    protected TDrawing? GetSelectedDrawing()
    {
        var mainThreadDrawing = MainThreadDrawingRepository.Items.FirstOrDefault(
            x => string.Equals(x.InstanceId, ThreadSafeChartContext.SelectedDrawingIdContext.MainThreadValue, StringComparison.Ordinal));
        // Lookup compares InstanceId ordinally with the selected id; a drawing of another type
        // counts as no selection, so this panel shows nothing for other drawing kinds.
        return mainThreadDrawing is TDrawing mainThreadDrawingAsTDrawing ? mainThreadDrawingAsTDrawing : default;
    }

    private void OnSelectedDrawingSettingsChanged(IMainThreadDrawing _)
    {
        RefreshCalculatedFields();
    }

    protected abstract void RefreshCalculatedFields();

    protected abstract void OnSelectedSheetChanged(Unit _);
}
