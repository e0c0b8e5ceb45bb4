namespace Core.Tools.Timers;

/// <summary>
/// How a timer repeats. OneShot, OneShotPostpone, OnceSinceLastTime and AfterEvent tick once per
/// Start; the other modes tick every Interval until stopped.
/// </summary>
public enum ScheduleMode
{
    Periodic,
    FixedDelay,
    OrdinaryDelay,
    Precise,
    Since,
    Wait,
    WheUINotIdle,
    OneShot,
    OneShotPostpone,
    OnceSinceLastTime,
    AfterEvent,
}
