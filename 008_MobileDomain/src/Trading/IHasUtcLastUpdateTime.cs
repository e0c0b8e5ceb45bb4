/*
 * Exposes when an object was last updated, in UTC.
 */
using System;

namespace Mobile.Domain.Trading;

public interface IHasUtcLastUpdateTime
{
    DateTime UtcLastUpdateTime { get; }
}
