/*
 * Creates singular operations through an injected delegate taking the name and callback; the
 * token-only overload adapts its callback by discarding the state argument.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Async
{
	[Export(typeof(ISingularAsyncOperationFactory))]
	public class SingularAsyncOperationFactory : MemoryTrackingObject, ISingularAsyncOperationFactory
	{
		private readonly Func<string, Func<object, IPublicCancellationToken, Task>, ISingularAsyncOperation> _factory;

		public SingularAsyncOperationFactory(Func<string, Func<object, IPublicCancellationToken, Task>, ISingularAsyncOperation> factory)
		{
			_factory = factory;
		}

		public ISingularAsyncOperation Create(string operationName, Func<IPublicCancellationToken, Task> asyncCallback)
		{
			// Any state given to Start never reaches callbacks passed through this overload.
			return _factory(operationName, (_, token) => asyncCallback(token));
		}

		public ISingularAsyncOperation Create(string operationName, Func<object, IPublicCancellationToken, Task> asyncCallback)
		{
			return _factory(operationName, asyncCallback);
		}
	}
}
