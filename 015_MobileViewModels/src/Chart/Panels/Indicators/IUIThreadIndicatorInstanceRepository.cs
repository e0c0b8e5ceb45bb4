using System;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	/// <summary>
	/// The indicator instances of one panel. Disposing the repository disposes its instances.
	/// </summary>
	public interface IUIThreadIndicatorInstanceRepository : IDisposable
	{
		IRepositoryItems<IUIThreadIndicatorInstance> Instances { get; }

		void AddIndicator(IUIThreadIndicatorSettings indicatorSettings, IPanelContext panelContext);

		void RemoveIndicator(IUIThreadIndicatorSettings indicatorSettings);

		/// <summary>
		/// Raised when any instance of the panel recalculated all its values.
		/// </summary>
		event Action IndicatorAllValuesChanged;
	}
}
