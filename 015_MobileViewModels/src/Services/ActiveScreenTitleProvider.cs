/*
 * Mirrors the title of the topmost navigatable view model, overlays excluded, and raises Changed
 * whenever it stores a title. Navigation and culture changes both detach from the previous title
 * provider and attach to the new top view model if it implements ITitleProvider. Later title
 * changes reach Title through the main-thread dispatcher.
 */
using System;
using System.ComponentModel;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services;

[Export(typeof(IActiveScreenTitleProvider))]
public class ActiveScreenTitleProvider : IActiveScreenTitleProvider, IDisposable, ICurrentCultureChangedListener
{
    private readonly ICurrentCultureService _currentCultureService;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly ITopViewModelService _topViewModelService;
    private ITitleProvider _titleProvider;

    public ActiveScreenTitleProvider(ITopViewModelService topViewModelService,
        IMainThreadDispatcher mainThreadDispatcher,
        ICurrentCultureService currentCultureService)
    {
        _topViewModelService = topViewModelService;
        _mainThreadDispatcher = mainThreadDispatcher;
        _currentCultureService = currentCultureService;

        _topViewModelService.NavigatableViewModelExceptOverlaysChanged += ResubscribeAndTrySetTitle;
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);

        // Runs once at construction so Title is filled without waiting for the first navigation or
        // culture event.
        ResubscribeAndTrySetTitle();
    }

    public string Title { get; private set; }

    public event Action Changed;

    void ICurrentCultureChangedListener.OnCurrentCultureChanged() => ResubscribeAndTrySetTitle();

    private void ResubscribeAndTrySetTitle()
    {
        if (_titleProvider != null)
        {
            // Detaching first stops a replaced provider from pushing titles and avoids a second
            // handler when the same view model stays on top.
            _titleProvider.PropertyChanged -= OnPropertyChanged;
        }

        TrySetTitle();
    }

    private void TrySetTitle()
    {
        // If the top view model is not an ITitleProvider, the field becomes null and Title keeps
        // its last value without Changed firing.
        _titleProvider = _topViewModelService.NavigatableViewModelExceptOverlays as ITitleProvider;
        if (_titleProvider != null)
        {
            _titleProvider.PropertyChanged += OnPropertyChanged;
            UpdateTitle(_titleProvider.Title);
        }
    }

    private void OnPropertyChanged(object viewModel, PropertyChangedEventArgs args)
    {
        if (viewModel is not ITitleProvider titleProvider)
        {
            return;
        }

        // A null or empty property name means all properties changed, so it also triggers a
        // refresh.
        if (args.PropertyName == nameof(ITitleProvider.Title) || string.IsNullOrEmpty(args.PropertyName))
        {
            // Captured here so the dispatched update stores the title as it was when the event
            // fired.
            var titleProviderTitle = titleProvider.Title;
            _mainThreadDispatcher.ExecuteAsync(() => UpdateTitle(titleProviderTitle),
                "ActiveScreenTitleProvider.UpdateTitle",
                DispatcherPriority.Normal,
                PublicCancellationToken.None);
        }
    }

    private void UpdateTitle(string title)
    {
        Title = title;
        Changed.Raise();
    }

    public void Dispose()
    {
        _topViewModelService.NavigatableViewModelExceptOverlaysChanged -= ResubscribeAndTrySetTitle;
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

        if (_titleProvider != null)
        {
            _titleProvider.PropertyChanged -= OnPropertyChanged;
        }
    }
}
