/*
 * Creates a colour area from a fresh scale on every call. Each area therefore gets its own scale
 * instance and its own calculator, built from the shared calculator factory.
 */
using Core.Container;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

[Export(typeof(IColorAreaFactory))]
public class ColorAreaFactory : IColorAreaFactory
{
    private readonly IColorAreaCalculatorFactory _colorAreaCalculatorFactory;
    private readonly IColorScaleFactory _colorScaleFactory;

    public ColorAreaFactory(IColorAreaCalculatorFactory colorAreaCalculatorFactory, IColorScaleFactory colorScaleFactory)
    {
        _colorAreaCalculatorFactory = colorAreaCalculatorFactory;
        _colorScaleFactory = colorScaleFactory;
    }

    public IColorArea Create() => new ColorArea(_colorScaleFactory.Create(), _colorAreaCalculatorFactory);
}
