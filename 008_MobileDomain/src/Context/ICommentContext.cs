/*
 * Holds an editable comment string, with a ValueChanged event for observers.
 */
using System;

namespace Mobile.Domain.Context
{
    public interface ICommentContext
    {
        string Value { get; set; }

        event Action ValueChanged;
    }
}
