using Core.Container;

namespace Mobile.AlgoModel.DataManager;

/// <summary>
/// Each Create call returns a new, empty UI-thread data manager.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IUIThreadDataManagerFactory))]
public sealed class UIThreadDataManagerFactory : IUIThreadDataManagerFactory
{
    public IUIThreadDataManager Create()
    {
        return new UIThreadDataManager();
    }
}
