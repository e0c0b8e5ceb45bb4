using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.System;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

public interface IColorRowParameterViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
	Argb Argb { get; }
}
