using Core.Container;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Range;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Scale;

[Export(typeof(IColorScaleCalculatorFactory))]
public class ColorScaleCalculatorFactory : IColorScaleCalculatorFactory
{
    private readonly IColorRangeCalculator _colorRangeCalculator;

    public ColorScaleCalculatorFactory(IColorRangeCalculator colorRangeCalculator)
    {
        _colorRangeCalculator = colorRangeCalculator;
    }
    
    /// <summary>
    /// One range calculator serves every scale. It keeps no state.
    /// </summary>
    public IColorScaleCalculator Create(IColorScale scale) => new ColorScaleCalculator(scale, _colorRangeCalculator);
}
