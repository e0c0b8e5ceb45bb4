/*
 * Generic observable value holder, plus a factory that creates one from an initial value.
 */
using System;

namespace Mobile.Domain.Context
{
    public interface IContextFactory
    {
        IContext<T> Create<T>(T value);
    }

    public interface IContext<T>
    {
        T Value { get; set; }

        event Action ValueChanged;
    }
}
