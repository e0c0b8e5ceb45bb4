/*
 * Holds a list that changes only by wholesale replacement, and raises Reset after each replacement
 * so listeners can re-read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Tools.Extensions;

namespace Mobile.Domain.Watchlist
{
    public class ResettableRepositoryItems<TDomain> : IResettableRepositoryItems<TDomain>
    {
        private readonly List<TDomain> _items = new List<TDomain>();

        public event Action Reset;

        public IEnumerator<TDomain> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Clears, then copies newItems, so passing this same instance would leave it empty. Reset
        /// is raised once per call, including when nothing changed.
        /// </summary>
        public void ResetItems(IEnumerable<TDomain> newItems)
        {
            _items.Clear();
            _items.AddRange(newItems);
            Reset.Raise();
        }
    }
}
