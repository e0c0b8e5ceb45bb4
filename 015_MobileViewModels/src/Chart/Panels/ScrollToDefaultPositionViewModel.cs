/*
 * Tracks where the viewport's default start index lies relative to the visible index range, and
 * offers a command that returns the chart to the end. Refresh runs once in the constructor so the
 * kind is valid at once, then again on every viewport change or resize. Only an actual change of
 * kind raises a notification.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Panels;

[Export(InstanceKind.Transient, typeof(IScrollToDefaultPositionViewModel))]
public class ScrollToDefaultPositionViewModel : Base.ViewModel, IScrollToDefaultPositionViewModel
{
    private readonly IViewPort _viewPort;
    
    private ScrollToDefaultPositionKind _scrollToDefaultPositionKind;

    public ScrollToDefaultPositionViewModel(IPanelViewModel panelViewModel)
    {
        _viewPort = panelViewModel.ChartContext.ViewPort;
        
        // Scrolls to the rightmost position first, then refits the panel's price scale to the
        // newly visible data.
        ScrollToTheEndCommand = new UIThreadRelayCommand(() =>
        {
            panelViewModel.ViewPortController.ScrollToTheRightestPosition();
            panelViewModel.ScaleToFit();
        });

        _viewPort.Changed += Refresh;
        _viewPort.SizeChanged += Refresh;
        Refresh();
    }

    public ScrollToDefaultPositionKind ScrollToDefaultPositionKind
    {
        get => _scrollToDefaultPositionKind;
        private set
        {
            if (_scrollToDefaultPositionKind == value) return;
            
            _scrollToDefaultPositionKind = value;
            RaisePropertyChanged();
        }
    }
    
    public IMobileCommand ScrollToTheEndCommand { get; }

    /// <summary>
    /// Both ends of the visible range count as inside. With visible indices 100 to 150, a default
    /// of 80 gives FromFuture, 160 gives FromPast, and 100, 120 or 150 give InsideVisibleArea.
    /// </summary>
    private void Refresh()
    {
        var defaultStartIndex = _viewPort.DefaultStartIndex;
        if (defaultStartIndex < _viewPort.XCoordinate.Index)
        {
            ScrollToDefaultPositionKind = ScrollToDefaultPositionKind.FromFuture;
            return;
        }

        if (defaultStartIndex > _viewPort.MaxVisibleIndex)
        {
            ScrollToDefaultPositionKind = ScrollToDefaultPositionKind.FromPast;
            return;
        }
        
        ScrollToDefaultPositionKind = ScrollToDefaultPositionKind.InsideVisibleArea;
    }

    public override void Dispose()
    {
        _viewPort.Changed -= Refresh;
        _viewPort.SizeChanged -= Refresh;
        ScrollToTheEndCommand.Dispose();

        base.Dispose();
    }
}
