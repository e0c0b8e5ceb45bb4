using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.Options
{
    /// <summary>
    /// A chart option with one value out of a list, shown by name.
    /// </summary>
    public interface IChartListOptionViewModel : IChartOptionViewModel
    {
        IReadOnlyList<string> OptionsList { get; }

        string SelectedOption { get; set; }
    }
}
