/*
 * Contract for objects that raise an event when they are updated.
 */
using System;

namespace Mobile.Domain.Equality;

public interface INotifyUpdated
{
    event Action Updated;
}
