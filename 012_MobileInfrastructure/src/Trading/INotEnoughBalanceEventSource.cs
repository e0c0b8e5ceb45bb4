/*
 * Raises a parameterless event when the balance is not enough.
 */
using System;

namespace Mobile.Infrastructure.Trading
{
    public interface INotEnoughBalanceEventSource
    {
        event Action NotEnoughBalance;
    }
}
