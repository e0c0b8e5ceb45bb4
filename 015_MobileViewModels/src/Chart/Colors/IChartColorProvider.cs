using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Colors
{
	/// <summary>
	/// A palette: the colour of every configurable chart element.
	/// </summary>
	public interface IChartColorProvider
	{
		Argb GetColor(ChartColorParameter parameter);
	}
}
