/*
 * Holds one nullable string and raises ValueChanged only when a set really changes it. Assigning
 * an equal value, including null over null, returns early, so listeners never get a redundant
 * notification.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.Context;

public sealed class CommentContext : ICommentContext
{
    private string? _value;

    public CommentContext(string? value)
    {
        _value = value;
    }

    public string? Value
    {
        get => _value;
        set
        {
            if (Equals(_value, value))
            {
                return;
            }

            _value = value;
            ValueChanged.Raise();
        }
    }

    public event Action? ValueChanged;
}
