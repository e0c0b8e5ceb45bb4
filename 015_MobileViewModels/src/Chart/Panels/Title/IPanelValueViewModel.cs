using System.ComponentModel;
using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Panels.Title;

/// <summary>
/// One value in a panel title: an indicator line's value, a bar component or a spot price.
/// </summary>
public interface IPanelValueViewModel : INotifyPropertyChanged
{
    bool IsVisible { get; }

    Argb Argb { get; }

    string DisplayValue { get; }
}
