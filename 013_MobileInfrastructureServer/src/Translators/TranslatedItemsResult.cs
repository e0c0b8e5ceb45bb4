using System.Collections.Generic;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// The items a batch translation produced. Items that could not be translated are left out and
/// counted in FailedCount; the result fails only when nothing could be translated out of a
/// non-empty batch.
/// </summary>
public class TranslatedItemsResult<T> : PromiseResult
{
    public TranslatedItemsResult(IReadOnlyList<T> items, int failedCount = 0)
        : base(items.Count > 0 || failedCount == 0)
    {
        Items = items;
        FailedCount = failedCount;
    }

    public IReadOnlyList<T> Items { get; }

    public int FailedCount { get; }
}
