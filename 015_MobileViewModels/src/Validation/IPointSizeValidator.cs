/*
 * Checks a decimal point size and exposes the error message to show.
 */
using System;

namespace Mobile.ViewModels.Validation;

public interface IPointSizeValidator
{
    bool HasError(decimal value);
    string ErrorMessage { get; }
}
