using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	public interface IIndicatorPanelViewModel : IViewModel, INotifyPropertyChanged, IPanelViewModel, IDisposable
	{
		string Id { get; }
		IUIThreadIndicatorInstance MainIndicatorInstance { get; }
		IYTransformation GetYTransformationForScaleToFit();
	}
}
