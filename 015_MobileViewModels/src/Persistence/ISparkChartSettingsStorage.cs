/*
 * Persisted spark chart period with a Changed event that carries no arguments.
 */
using System;
using Mobile.ViewModels.Settings;

namespace Mobile.ViewModels.Persistence
{
    public interface ISparkChartSettingsStorage
    {
        SparkChartPeriod SparkChartPeriod { get; set; }
        event Action Changed;
    }
}
