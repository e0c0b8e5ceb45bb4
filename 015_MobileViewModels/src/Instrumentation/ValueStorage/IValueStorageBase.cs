/*
 * Wraps a readable and writable Value with a Changed event that carries no arguments, so handlers
 * read Value themselves.
 */
using System;

namespace Mobile.ViewModels.Instrumentation.ValueStorage;

public interface IValueStorageBase<TValue>
{
    event Action Changed;
    TValue Value { get; set; }
}
