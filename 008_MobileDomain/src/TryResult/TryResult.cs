/*
 * Factories for TryResult<T>: From marks success with a value, Fail marks failure with default.
 */
namespace Mobile.Domain.TryResult;

public static class TryResult
{
    public static TryResult<T> From<T>(T value)
    {
        return new TryResult<T>(value, true);
    }

    public static TryResult<T> Fail<T>()
    {
        return new TryResult<T>(default, false);
    }
}
