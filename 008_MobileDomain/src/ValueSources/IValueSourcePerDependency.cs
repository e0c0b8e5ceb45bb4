using System;

namespace Mobile.Domain.ValueSources;

/// <summary>
/// A value source made for one dependent, who disposes it when done.
/// </summary>
public interface IValueSourcePerDependency<out TValue> : IValueSource<TValue>, IDisposable
{
}
