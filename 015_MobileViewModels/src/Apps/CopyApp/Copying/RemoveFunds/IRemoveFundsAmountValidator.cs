/*
 * Marks the validator for the amount of funds to remove; it adds nothing to IAbstractValidator.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds
{
    public interface IRemoveFundsAmountValidator : IAbstractValidator
    {
    }
}
