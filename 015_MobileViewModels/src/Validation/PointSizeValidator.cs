/*
 * Flags a value that is not a whole multiple of the symbol's smallest price step.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Validation;

[Export(typeof(IPointSizeValidator), InstanceKind.SingleInstancePerContext)]
public class PointSizeValidator : IPointSizeValidator
{
  private readonly ISymbolContext _symbolContext;

  public PointSizeValidator(ISymbolContext symbolContext)
  {
    _symbolContext = symbolContext;
  }

  public bool HasError(decimal value)
  {
    // With PointDigits 2 the step is 0.01, so 1.234 leaves remainder 0.004 and is an error, while
    // 1.23 leaves 0.
    var pointSize = (decimal)Math.Pow(10, -_symbolContext.Value.DigitsInfo.PointDigits);
    return value % pointSize != decimal.Zero;
  }

  public string ErrorMessage =>
    string.Format(MobileStrings.Max_0_DecimalDigitsIsAllowed, _symbolContext.Value.DigitsInfo.PointDigits);
}
