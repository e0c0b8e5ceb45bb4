/*
 * Pairs the success flag handled by PromiseResult with the loaded array, which is stored by
 * reference without a copy.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Autochartist;

public class LoadingAutochartistResult : PromiseResult
{
    public LoadingAutochartistResult(bool succeed, IAutochartist[] autochartists) : base(succeed)
    {
        Autochartists = autochartists;
    }

    public IAutochartist[] Autochartists { get; }
}
