using System;
using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Colors
{
	/// <summary>
	/// A palette the user may change; changed colours are kept across restarts.
	/// </summary>
	public interface IConfigurableChartColorProvider : IChartColorProvider
	{
		void SetColor(ChartColorParameter parameter, Argb color);

		event Action ColorsChanged;
	}
}
