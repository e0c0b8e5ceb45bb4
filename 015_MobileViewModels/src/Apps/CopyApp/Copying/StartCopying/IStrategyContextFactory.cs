/*
 * Creates a new strategy context and takes no arguments.
 */
namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStrategyContextFactory
{
    IStrategyContext Create();
}
