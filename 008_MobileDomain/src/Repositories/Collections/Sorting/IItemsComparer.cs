using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections.Sorting
{
    /// <summary>
    /// The order of a sorted view-model collection.
    /// </summary>
    public interface IItemsComparer<in T> : IComparer<T>
    {
    }
}
