namespace Mobile.Domain.Repositories.Collections.Converting;

/// <summary>
/// Relay converter which simply redirects convert function.
/// </summary>
/// <typeparam name="TSource"></typeparam>
/// <typeparam name="TResult"></typeparam>
public class RepositoryItemsRelayConverter<TSource, TResult> : IRepositoryItemsConverter<TSource, TResult>
{
    private readonly Func<TSource, TResult> _converterFunc;

    public RepositoryItemsRelayConverter(Func<TSource, TResult> converterFunc)
    {
        _converterFunc = converterFunc;
    }

    /// <summary>
    /// Each call runs the function again, so equal sources give equal results only if the function
    /// does.
    /// </summary>
    public TResult Convert(TSource source)
    {
        return _converterFunc(source);
    }
}
