/*
 * Null-returning LINQ lookups for reference types and a lazy distinct-by-key filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Domain.Extensions
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// The class constraint makes the default null; SingleOrDefault still throws when more than
		/// one element matches.
		/// </summary>
		public static T SingleOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate) where T : class => enumerable.SingleOrDefault(predicate);

		public static T FirstOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate) where T : class => enumerable.FirstOrDefault(predicate);

		[Obsolete("Can be safely replaced with linq System.Linq.Enumerable.DistinctBy method starting on .NET 6.0")]
		public static IEnumerable<TSource> DistinctByObsolete<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			var seenKeys = new HashSet<TKey>();
			foreach (var element in source)
			{
				if (seenKeys.Add(keySelector(element)))
				{
					yield return element;
				}
			}
		}
	}
}
