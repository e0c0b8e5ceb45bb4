/*
 * Contract of a panel showing one indicator group: every IPanelViewModel member plus an identifier
 * and the instance the panel is built around.
 */
using Core.Container;
using Core.Tools.Performance;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.Title;
using Mobile.ViewModels.Chart.Services;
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
		/// <summary>
		/// The panel's primary instance; any others on the same panel are reached through
		/// IndicatorInstances.
		/// </summary>
		IUIThreadIndicatorInstance MainIndicatorInstance { get; }
		/// <summary>
		/// Hides the IPanelViewModel member of the same signature, so one implementation method
		/// serves both.
		/// </summary>
		IYTransformation GetYTransformationForScaleToFit();
	}
}
