using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.Options
{
    /// <summary>
    /// An on/off chart option; ClickCommand toggles IsSelected unless the option is disabled.
    /// </summary>
    public interface IChartBooleanOptionViewModel : IChartOptionViewModel
    {
        bool IsSelected { get; set; }

        bool IsDisabled { get; set; }

        IMobileCommand ClickCommand { get; }
    }
}
