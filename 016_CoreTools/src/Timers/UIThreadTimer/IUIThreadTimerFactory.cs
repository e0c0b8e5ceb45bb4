/*
 * Creates a timer that calls onTick every interval.
 */
namespace Core.Tools.Timers.UIThreadTimer;

public interface IUIThreadTimerFactory
{
    IUIThreadTimer CreateUIThreadTimer(Action onTick, TimeSpan interval);
}
