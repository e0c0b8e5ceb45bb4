/*
 * Models a protection line on a chart. It exposes the entry and protection prices, colour and
 * state, plus the selection, touch and scroll calls that change them. The protection price is
 * nullable, and CanModifyProtection tells whether the line can be changed.
 */
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using System;
using System.Threading.Tasks;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades;

public interface IChartProtectionViewModel : IBoundsViewModel, IDraggableObject, IViewModel, INotifyPropertyChanged, IDisposable
{
    bool CanModifyProtection { get; }
    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    ProtectionColor ProtectionColor { get; }
    IPanelContext PanelContext { get; }
    double EntryPrice { get; }
    double? ProtectionPrice { get; }
    int DirectionCoefficient { get; }
    ProtectionViewModelState State { get; }
    IProtectionDetailsViewModel ProtectionDetails { get; }
    void SetIsSelected(bool isTradeSelected);
    void SetDirtyPrice(double dirtyPrice);
    void Scroll(double price);
    void CancelScroll();
    void TouchUp();
    void TouchDown();
    void ResetProtectionPrice();
}
