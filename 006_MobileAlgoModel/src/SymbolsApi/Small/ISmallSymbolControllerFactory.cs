/*
 * Builds subscription and info controllers, each bound to the storage instance passed in.
 */
namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISmallSymbolControllerFactory
{
    ISmallSymbolSubscriptionController CreateSubscriptionController(ISmallSymbolStorage storage);
    ISmallSymbolInfoController CreateInfoController(ISmallSymbolStorage storage);
}
