namespace Mobile.ViewModels.Chart.ChartDispatcher;

/// <summary>
/// A chart message that is delivered to its subscribers on the UI thread. Messages published
/// before anyone subscribes to their type are kept until ReceiveAllMessages.
/// </summary>
public interface IToUIThreadMessage
{
}
