namespace Core.Tools.Threading.Dispatcher;

/// <summary>
/// The platform's UI thread.
/// </summary>
public interface IUIThreadDispatcher : IThreadDispatcher
{
}
