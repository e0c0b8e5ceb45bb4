using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// A group of an expandable list: its items show under it while it is expanded.
    /// IsExpandedChanged passes the group itself. Covariant, so a group of any item type is an IExpandableGroup<object>
    /// to the expandable collection adapter.
    /// </summary>
    public interface IExpandableGroup<out T> : IExpandableGroup
    {
        IEnumerable<T> Items { get; }

        event Action<IExpandableGroup<T>> IsExpandedChanged;
    }

    /// <summary>
    /// Any group of an expandable list, whatever its item type.
    /// </summary>
    public interface IExpandableGroup
    {
        bool IsExpanded { get; }
    }
}
