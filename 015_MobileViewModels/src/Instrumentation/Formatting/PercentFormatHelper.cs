/*
 * Renders a value with two decimals and a percent sign, so 7 gives 7.00%.
 */
namespace Mobile.ViewModels.Instrumentation.Formatting;

public static class PercentFormatHelper
{
    public static string PercentToString(decimal value)
    {
        return $"{value:0.00}%";
    }
}
