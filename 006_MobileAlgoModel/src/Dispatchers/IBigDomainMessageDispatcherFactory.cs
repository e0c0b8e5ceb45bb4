/*
 * Declares creation of message dispatchers: one Big dispatcher, or a Small one given a thread
 * name.
 */
namespace Mobile.AlgoModel.Dispatchers;

public interface IBigDomainMessageDispatcherFactory
{
    IMessageDispatcher CreateBigMessageDispatcher();
    IMessageDispatcher CreateSmallMessageDispatcher(string threadName);
}
