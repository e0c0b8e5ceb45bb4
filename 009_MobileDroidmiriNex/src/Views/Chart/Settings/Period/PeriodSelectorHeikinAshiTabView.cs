/*
 * Declares a sealed Heikin-Ashi period tab view that adds no members and takes all its behavior
 * from PeriodSelectorTabViewBase.
 */
using Android.OS;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;
using Core.Binding.BindingContext;
using Mobile.ViewModels.Chart.Settings.Period;

namespace Mobile.Droid.miriNex.Views.Chart.Settings.Period
{
    public sealed class PeriodSelectorHeikinAshiTabView : PeriodSelectorTabViewBase
    {
        public PeriodSelectorHeikinAshiTabView()
            : base()
        {
        }
    }
}
