/*
 * Carries whether positions and orders options should be shown. The parameterless constructor
 * leaves the flag false; the other constructor sets it.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public class ChartOptionListViewModelParameter
    {
        public ChartOptionListViewModelParameter()
        {

        }
        
        public ChartOptionListViewModelParameter(bool showPositionAndOrderOptions)
        {
            ShowPositionAndOrderOptions = showPositionAndOrderOptions;
        }
        
        public bool ShowPositionAndOrderOptions { get; set; }
    }
}
