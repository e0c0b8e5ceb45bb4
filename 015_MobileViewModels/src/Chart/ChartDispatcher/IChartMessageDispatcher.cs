/*
 * A dispatcher that lets callers subscribe per message type, publish UI thread messages, and drain
 * all pending messages.
 */
using Core.Container;
using Core.Tools.Callbacks;
using Core.Tools.Threading.Dispatcher;
namespace Mobile.ViewModels.Chart.ChartDispatcher;

public interface IChartMessageDispatcher
{
    void Subscribe<TMessage>(Action<TMessage> callback);
    void Publish(IToUIThreadMessage message);
    void ReceiveAllMessages();
}
