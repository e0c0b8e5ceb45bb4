/*
 * Draws from Random.Shared with both bounds included. max + 1 is computed as a long, so
 * int.MaxValue does not overflow.
 */
using Core.Container;

namespace Core.Tools.Random;

[Export(typeof(IRandomNumbersService), InstanceKind.Singleton)]
public class RandomNumbersService : IRandomNumbersService
{
    public int GetNumberInclusive(int minValue, int maxValue) =>
        (int)global::System.Random.Shared.NextInt64(minValue, (long)maxValue + 1);
}
