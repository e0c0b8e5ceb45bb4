using System;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

/// <summary>
/// One row of a settings sheet (drawing or chart parameters).
/// </summary>
public interface IParameterViewModel : IViewModel, IDisposable
{
}
