/*
 * Marks the validator for the amount used to restart copying; it declares nothing beyond
 * IAbstractValidator.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying
{
    public interface IRestartCopyingAmountValidator : IAbstractValidator
    {
    }
}
