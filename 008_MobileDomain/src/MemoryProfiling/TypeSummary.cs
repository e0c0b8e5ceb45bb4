using System;
using System.Collections.Generic;

namespace Mobile.Domain.MemoryProfiling
{
  /// <summary>
  /// How many tracked instances of one type a snapshot holds (or, in a difference, how many more or fewer),
  /// with the stack traces that created the live ones when capturing is on.
  /// </summary>
  public sealed class TypeSummary
  {
    public TypeSummary(Type type, int count, IReadOnlyList<string> stackTraces = null)
    {
      Type = type;
      Count = count;
      StackTraces = stackTraces ?? Array.Empty<string>();
    }

    public Type Type { get; }

    public int Count { get; }

    public IReadOnlyList<string> StackTraces { get; }
  }
}
