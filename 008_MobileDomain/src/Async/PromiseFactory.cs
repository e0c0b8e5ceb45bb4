/*
 * Creates promises limited to PromiseResult types, bound either to a system cancellation token or
 * to the public token, through an injectable interface over the two Promise constructors.
 */
using System.Threading;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Async
{
	[Export(typeof(IPromiseFactory))]
	public class PromiseFactory : IPromiseFactory
	{
		public Promise<TResult> Create<TResult>(CancellationToken cancellationToken) where TResult : PromiseResult
		{
			return new Promise<TResult>(cancellationToken);
		}

		public Promise<TResult> Create<TResult>(IPublicCancellationToken cancellationToken) where TResult : PromiseResult
		{
			return new Promise<TResult>(cancellationToken);
		}
	}
}
