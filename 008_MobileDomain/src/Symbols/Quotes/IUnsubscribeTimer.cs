/*
 * Timer that raises Tick with its item of type T and can be stopped with Stop.
 */
using System;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface IUnsubscribeTimer<out T>
    {
        event Action<T> Tick;

        void Stop();
    }
}
