using System;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Colors.Persistence;

namespace Mobile.ViewModels.Chart.Colors
{
	/// <summary>
	/// A colour the user saved wins over the default palette. Setting a colour saves it and raises
	/// ColorsChanged; setting the colour it already has does nothing.
	/// </summary>
	public abstract class ConfigurableChartColorProviderBase : IConfigurableChartColorProvider
	{
		private readonly IChartColorProvider _defaultColorProvider;
		private readonly IChartColorsPersistenceService _persistenceService;

		protected ConfigurableChartColorProviderBase(IChartColorProvider defaultColorProvider, IChartColorsPersistenceService persistenceService)
		{
			_defaultColorProvider = defaultColorProvider;
			_persistenceService = persistenceService;
		}

		public Argb GetColor(ChartColorParameter parameter) =>
			_persistenceService.GetColor(parameter) ?? _defaultColorProvider.GetColor(parameter);

		public void SetColor(ChartColorParameter parameter, Argb color)
		{
			if (GetColor(parameter).Equals(color))
			{
				return;
			}

			_persistenceService.SaveColor(parameter, color);
			ColorsChanged.Raise();
		}

		public event Action ColorsChanged;
	}
}
