/*
 * Immutable holder that pairs an action with a label and a cancellation token, all set once in the
 * constructor.
 */
using System;
using Core.Tools.Cancellation;

namespace Mobile.Droid.Infrastructure.Services
{
	internal class IdleOperation
	{
		public IdleOperation(Action action, string label, IPublicCancellationToken cancellationToken)
		{
			Action = action;
			Label = label;
			CancellationToken = cancellationToken;
		}

		public Action Action { get; }
		public string Label { get; }
		public IPublicCancellationToken CancellationToken { get; }
	}
}
