/*
 * Builds the start copying command from the strategy context, the amount value source, the
 * validator and the start copying view model that the command serves.
 */
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStartCopyingCommandFactory
{
    IStartCopyingCommand Create(
        IStrategyContext strategyContext,
        IAmountVariableValueSource amountValueSource,
        IStartCopyingViewModelValidator startCopyingViewModelValidator,
        IStartCopyingViewModel startCopyingViewModel);
}
