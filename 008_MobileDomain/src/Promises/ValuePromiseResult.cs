namespace Mobile.Domain.Promises;

/// <summary>
/// Creates ValuePromiseResult values with the value type inferred.
/// </summary>
public static class ValuePromiseResult
{
    public static ValuePromiseResult<T> Success<T>(T value) => new(success: true, value);

    public static ValuePromiseResult<T> Fail<T>() => new(success: false, default);
}

/// <summary>
/// A promise result that carries a value when it succeeded; a failed one carries default.
/// </summary>
public class ValuePromiseResult<T> : PromiseResult
{
    public ValuePromiseResult(bool success, T value) : base(success)
    {
        Value = value;
    }

    public T Value { get; }

    public override string ToString() => $"Succeed: {Succeed}, Value: {Value}";
}
