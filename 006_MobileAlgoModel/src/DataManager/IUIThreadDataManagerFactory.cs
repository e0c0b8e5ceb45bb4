/*
 * Declares a parameterless factory for UI-thread data managers.
 */
namespace Mobile.AlgoModel.DataManager;

public interface IUIThreadDataManagerFactory
{
    IUIThreadDataManager Create();
}
