namespace Core.Tools.Tasks;

/// <summary>
/// The outcome of an operation that returns nothing: Ok or Error.
/// </summary>
public abstract record Result;

public sealed record Ok : Result;

public sealed record Error : Result;

/// <summary>
/// The outcome of an operation that returns a T: Ok&lt;T&gt; carries the value; Error&lt;T&gt; and the
/// callers' own records (e.g. a timeout) carry none.
/// </summary>
public abstract record Result<T>;

public sealed record Ok<T>(T Value) : Result<T>;

public sealed record Error<T> : Result<T>;
