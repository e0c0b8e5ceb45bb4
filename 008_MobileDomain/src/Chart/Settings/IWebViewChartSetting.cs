namespace Mobile.Domain.Chart.Settings
{
	/// <summary>
	/// Lets a setting object report which ChartSettingTypes member it belongs to.
	/// </summary>
	public interface IWebViewChartSetting
	{
		/// <summary>
		///     Возвращает тип настройки
		/// </summary>
		ChartSettingTypes SettingType { get; }
	}
}
