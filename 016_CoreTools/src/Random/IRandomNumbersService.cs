namespace Core.Tools.Random;

public interface IRandomNumbersService
{
    /// <summary>
    /// A random number from <paramref name="minValue"/> to <paramref name="maxValue"/>, both included.
    /// </summary>
    int GetNumberInclusive(int minValue, int maxValue);
}
