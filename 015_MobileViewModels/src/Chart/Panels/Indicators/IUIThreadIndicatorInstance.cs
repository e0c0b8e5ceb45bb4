using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Indicators.Parameters;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	/// <summary>
	/// An indicator shown on one panel: its settings, the values it calculated (copied to the UI
	/// thread), the styles of its lines and how its values map to the panel's pixels.
	/// </summary>
	public interface IUIThreadIndicatorInstance : IDisposable
	{
		IUIThreadIndicatorSettings Settings { get; }

		IReadOnlyList<IndicatorDataSeries> DataSeries { get; }

		IUIThreadLineStyles Lines { get; }

		/// <summary>
		/// The parameter values of the indicator as the UI thread shows them.
		/// </summary>
		IUIThreadReadOnlyParameterValues ParameterValues { get; }

		IIndicatorYTransformation YTransformation { get; }

		/// <summary>
		/// Raised on the UI thread after all values of the indicator were recalculated.
		/// </summary>
		event Action AllValuesChanged;
	}
}
