/*
 * Reports Environment.TickCount64, the milliseconds since system start, as a 64-bit count that
 * does not wrap.
 */
using Core.Container;

namespace Core.Tools.Time.Ticks;

[Export(typeof(ILongTickProvider), InstanceKind.Singleton)]
public class LongTickProvider : ILongTickProvider
{
    public long MillisecondsCount => Environment.TickCount64;
}
