/*
 * String value source for a follower's formatted equity that also exposes the raw equity source.
 */
using System;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.Equity
{
    public interface IFollowerFormattedEquityValueSource : IValueSourcePerDependency<string>, IDisposable
    {
        IFollowerEquityValueSource RawValueSource { get; }
    }
}
