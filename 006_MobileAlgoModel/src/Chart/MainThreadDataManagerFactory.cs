/*
 * Container-exported factory that returns a new MainThreadDataManager from each Create call.
 */
using Core.Container;
using Mobile.AlgoModel.DataManager;

namespace Mobile.AlgoModel.Chart;

[Export(ExportKind.Auto, typeof(IMainThreadDataManagerFactory))]
public class MainThreadDataManagerFactory : IMainThreadDataManagerFactory
{
    public IMainThreadDataManager Create()
    {
        return new MainThreadDataManager();
    }
}
