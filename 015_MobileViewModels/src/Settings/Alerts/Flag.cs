/*
 * A boolean guard held for a scope: Set marks the flag and returns a disposable that clears it.
 */
using System;
using Core.Tools.Disposables;

namespace Mobile.ViewModels.Settings.Alerts
{
	public class Flag
	{
		public bool IsSet { get; private set; }

		public IDisposable Set()
		{
			// Throws if the flag is already set, so a nested Set fails until the earlier
			// disposable is disposed.
			if (IsSet)
			{
				throw new InvalidOperationException("Already set");
			}

			IsSet = true;
			return new RelayDisposable(() => IsSet = false);
		}
	}
}
