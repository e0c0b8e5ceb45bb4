/*
 * Holds the channel and range calculators and the scale-calculator factory, and combines them into
 * a new area calculator for each scale passed to Create. Each new calculator in turn asks the
 * scale-calculator factory for a calculator bound to that scale. The range and channel calculators
 * are the same instances for every calculator this factory builds.
 */
using Core.Container;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Range;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Scale;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

[Export(typeof(IColorAreaCalculatorFactory))]
public class ColorAreaCalculatorFactory : IColorAreaCalculatorFactory
{
    private readonly IColorPartsCalculator _colorPartsCalculator;
    private readonly IColorRangeCalculator _colorRangeCalculator;
    private readonly IColorScaleCalculatorFactory _colorScaleCalculatorFactory;

    public ColorAreaCalculatorFactory(IColorScaleCalculatorFactory colorScaleCalculatorFactory, IColorRangeCalculator colorRangeCalculator, IColorPartsCalculator colorPartsCalculator)
    {
        _colorScaleCalculatorFactory = colorScaleCalculatorFactory;
        _colorRangeCalculator = colorRangeCalculator;
        _colorPartsCalculator = colorPartsCalculator;
    }

    public IColorAreaCalculator Create(IColorScale colorScale) => new ColorAreaCalculator(colorScale, _colorScaleCalculatorFactory, _colorRangeCalculator, _colorPartsCalculator);
}
