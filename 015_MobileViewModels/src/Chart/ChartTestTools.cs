/*
 * Global static flag for the chart test tools. As a bool field, it starts as false.
 */
namespace Mobile.ViewModels.Chart;

public static class ChartTestTools
{
    public static bool AreEnabled;
}
