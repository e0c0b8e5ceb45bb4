/*
 * Singleton factory. Each call returns a new UIThreadTimer that does nothing until Start is
 * called.
 */
using Core.Container;

namespace Core.Tools.Timers.UIThreadTimer;

[Export(typeof(IUIThreadTimerFactory), InstanceKind.Singleton)]
public class UIThreadTimerFactory : IUIThreadTimerFactory
{
    public IUIThreadTimer CreateUIThreadTimer(Action onTick, TimeSpan interval) => new UIThreadTimer(onTick, interval);
}
