/*
 * Chart element driven by touch on the price axis: touch down, scroll to a y price, touch up,
 * cancel scroll and long tap. It is tied to a domain object with an id.
 */
using System;
using System.ComponentModel;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Chart.Trades;

namespace Mobile.ViewModels.Chart;

public interface IChartPriceScrollableViewModel : IBoundsViewModel, INotifyPropertyChanged, IDisposable
{
    IDomainObjectWithId DomainObjectWithId { get; }

    void HandleLongTap();
    void CancelScroll();
    void TouchUp();
    void Scroll(double yPrice);
    void TouchDown(PriceScrollableViewModelTap viewModelTap);
}
