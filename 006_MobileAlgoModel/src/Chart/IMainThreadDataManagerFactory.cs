/*
 * Declares a factory producing main-thread data managers with no arguments.
 */
using Mobile.AlgoModel.DataManager;

namespace Mobile.AlgoModel.Chart;

public interface IMainThreadDataManagerFactory
{
    IMainThreadDataManager Create();
}
