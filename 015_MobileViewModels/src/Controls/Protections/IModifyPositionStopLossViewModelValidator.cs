/*
 * Validator for the stop loss position modification view model; it must be disposed.
 */
using System;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IModifyPositionStopLossViewModelValidator : IAbstractValidator, IDisposable
    {
    }
}
