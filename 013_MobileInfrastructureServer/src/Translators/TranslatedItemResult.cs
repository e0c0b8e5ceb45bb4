using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// One translated item, or a failure when the item could not be translated (for example its
/// symbol is unknown).
/// </summary>
public class TranslatedItemResult<T> : PromiseResult
{
    public TranslatedItemResult(T item)
        : base(true)
    {
        Item = item;
    }

    private TranslatedItemResult()
        : base(false)
    {
    }

    public static TranslatedItemResult<T> Failed { get; } = new();

    public T Item { get; }
}
