/*
 * Declares a range period tab view that takes all its behavior from PeriodSelectorTabViewBase
 * through its parameterless constructor.
 */
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Settings.Period;

namespace Mobile.Droid.miriNex.Views.Chart.Settings.Period
{
    public class PeriodSelectorRangeTabView : PeriodSelectorTabViewBase
    {
        public PeriodSelectorRangeTabView()
            : base()
        {
        }
    }
}
