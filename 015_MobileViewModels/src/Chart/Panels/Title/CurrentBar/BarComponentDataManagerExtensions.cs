/*
 * Picks, by enum value, the matching read-only data series from a UI-thread data manager, so
 * callers choose a bar column without branching themselves.
 */
using System;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    public static class BarComponentDataManagerExtensions
    {
        /// <summary>
        /// The bar column that holds the given component.
        /// </summary>
        public static IReadOnlyDataSeries<double> GetSeries(this IUIThreadReadOnlyDataManager dataManager, BarComponent barComponent)
        {
            // Any value outside the five listed components, such as an undefined integer cast to
            // BarComponent, throws ArgumentOutOfRangeException instead of returning null.
            return barComponent switch
            {
                BarComponent.Open => dataManager.Open,
                BarComponent.High => dataManager.High,
                BarComponent.Low => dataManager.Low,
                BarComponent.Close => dataManager.Close,
                BarComponent.TickVolume => dataManager.TickVolume,
                _ => throw new ArgumentOutOfRangeException(nameof(barComponent), barComponent, null)
            };
        }
    }
}
