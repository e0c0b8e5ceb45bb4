namespace Core.Binding.Core;

/// <summary>
/// Runs actions on the UI thread of the platform. Actions requested from the UI thread run inline;
/// actions requested from other threads are queued in order, and the platform part is asked once per
/// batch to call <see cref="ExecuteNext"/> on its UI thread, which drains the queue.
/// The last dispatcher created is the one the binding services use (<see cref="Instance"/>).
/// </summary>
public abstract class MvxUIThreadDispatcher
{
    private readonly Queue<Action> _queue = new();
    private readonly object _sync = new();
    private bool _isPostPending;

    protected MvxUIThreadDispatcher()
    {
        Instance = this;
    }

    /// <summary>
    /// The dispatcher of the running platform, null until one is created.
    /// </summary>
    public static MvxUIThreadDispatcher? Instance { get; private set; }

    public bool IsOnUIThread => CanExecuteInline();

    public void RequestMainThreadAction(Action action)
    {
        if (action == null)
            throw new ArgumentNullException(nameof(action));

        if (CanExecuteInline())
        {
            action();
            return;
        }

        bool needsPost;
        lock (_sync)
        {
            _queue.Enqueue(action);
            // One post drains everything queued until it runs, so only the first action of a batch
            // posts.
            needsPost = !_isPostPending;
            _isPostPending = true;
        }

        if (needsPost)
            PostDelegateToNativeContext();
    }

    public void RequestMainThreadAction<T>(Action<T> action, T argument)
    {
        if (action == null)
            throw new ArgumentNullException(nameof(action));

        if (CanExecuteInline())
        {
            action(argument);
            return;
        }

        RequestMainThreadAction(() => action(argument));
    }

    /// <summary>
    /// Runs every queued action, in the order they were requested. The platform calls it on its UI
    /// thread after <see cref="PostDelegateToNativeContext"/>.
    /// </summary>
    protected void ExecuteNext()
    {
        while (true)
        {
            Action next;
            lock (_sync)
            {
                if (_queue.Count == 0)
                {
                    _isPostPending = false;
                    return;
                }

                next = _queue.Dequeue();
            }

            next();
        }
    }

    /// <summary>
    /// Asks the platform to call <see cref="ExecuteNext"/> on its UI thread.
    /// </summary>
    protected abstract void PostDelegateToNativeContext();

    /// <summary>
    /// True when the calling thread is the UI thread.
    /// </summary>
    protected abstract bool CanExecuteInline();
}
