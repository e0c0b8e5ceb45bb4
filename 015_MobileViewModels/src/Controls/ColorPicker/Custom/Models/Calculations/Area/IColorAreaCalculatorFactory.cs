/*
 * Builds an area calculator for a given color scale.
 */
namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

public interface IColorAreaCalculatorFactory
{
    IColorAreaCalculator Create(IColorScale colorScale);
}
