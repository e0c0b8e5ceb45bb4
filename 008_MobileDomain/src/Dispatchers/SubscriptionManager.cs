/*
 * Keeps a registry of callbacks for each message type using copy-on-write arrays. Writers take
 * _writeLock and replace the array for a type instead of changing it, so GetCallbacks can read
 * without locking. An array a caller is already iterating never changes underneath it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Core.Tools.Callbacks;
using Core.Tools.Extensions;

namespace Mobile.Domain.Dispatchers
{
	public class SubscriptionManager : ISubscriptionManager, IDisposable
	{
		private readonly ICallbackWrapper[] _empty = new ICallbackWrapper[0];
		
		private readonly ConcurrentDictionary<Type, ICallbackWrapper[]> _subscriptions =
			new ConcurrentDictionary<Type, ICallbackWrapper[]>();

		private readonly object _writeLock = new object();

		public void AddCallback(Type messageType, ICallbackWrapper callbackWrapper)
		{
			// The lock stops two concurrent adds from both copying the same old array and losing
			// one entry.
			lock (_writeLock)
			if (_subscriptions.TryGetValue(messageType, out var callbacks))
			{
				var newArray = new ICallbackWrapper[callbacks.Length + 1];
				callbacks.CopyTo(newArray, 0);
				// Duplicates are allowed; each add appends another entry.
				newArray[newArray.Length - 1] = callbackWrapper;

				_subscriptions[messageType] = newArray;
			}
			else
			{
				_subscriptions[messageType] = new ICallbackWrapper[]{callbackWrapper};
			}
		}

		public void RemoveCallback(Type messageType, ICallbackWrapper callbackWrapper)
		{
			lock (_writeLock)
			if (_subscriptions.TryGetValue(messageType, out var callbacks))
			{
				// Example: removing B from [A, B, C] finds index 1; A is copied, then C moves into
				// slot 1, giving [A, C].
				var index = callbacks.IndexOf(callbackWrapper);

				if (index < 0 || callbacks.Length == 0)
					return;

				if (callbacks.Length == 1)
				{
					// Removing the last callback keeps the key, mapped to an empty array.
					_subscriptions[messageType] = _empty;
	                
					return;
				}

				var newArray = new ICallbackWrapper[callbacks.Length - 1];

				if (index > 0)
					Array.Copy(callbacks, 0, newArray, 0, index);

				if (index < callbacks.Length)
					Array.Copy(callbacks, index + 1, newArray, index, callbacks.Length - index - 1);

				_subscriptions[messageType] = newArray;
			}
		}

        public IEnumerable<ICallbackWrapper> GetCallbacks(Type messageType)
        {
	        if (!_subscriptions.TryGetValue(messageType, out var callbacks))
	        {
		        return _empty;
	        }

	        return callbacks;
        }
        /// <summary>
        /// Clears every registration; arrays already handed out by GetCallbacks are not changed.
        /// </summary>
        public void Dispose()
		{
			_subscriptions.Clear();
		}
	}
}
