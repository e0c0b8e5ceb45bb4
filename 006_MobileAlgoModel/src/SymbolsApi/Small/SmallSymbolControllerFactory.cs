/*
 * Creates the subscription and info controllers for a symbols provider. Both share the given
 * storage and the single message exchanger this factory holds, so their requests and responses
 * travel through the same channel.
 */
using Mobile.AlgoModel.Dispatchers;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SmallSymbolControllerFactory : ISmallSymbolControllerFactory
	{
		private readonly IMessageExchanger _messageDispatcherStrategy;

		public SmallSymbolControllerFactory(IMessageExchanger messageDispatcherStrategy)
		{
			_messageDispatcherStrategy = messageDispatcherStrategy;
		}

		public ISmallSymbolSubscriptionController CreateSubscriptionController(ISmallSymbolStorage storage)
		{
			return new SmallSymbolSubscriptionController(storage, _messageDispatcherStrategy);
		}

		public ISmallSymbolInfoController CreateInfoController(ISmallSymbolStorage storage)
		{
			return new SmallSymbolInfoController(storage, _messageDispatcherStrategy);
		}
	}
}
