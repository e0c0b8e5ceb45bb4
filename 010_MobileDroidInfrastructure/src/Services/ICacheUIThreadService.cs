using System.Diagnostics.CodeAnalysis;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// A UI-thread cache that forgets its entries when the app leaves the foreground.
	/// </summary>
	public interface ICacheUIThreadService<TKey, TValue>
	{
		void Add(TKey key, TValue value);

		bool TryGetValue(TKey key, [NotNullWhen(true)] out TValue? value);
	}
}
