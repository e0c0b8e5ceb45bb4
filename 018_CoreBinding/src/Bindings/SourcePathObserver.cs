using System.ComponentModel;
using System.Reflection;
using Core.Binding.WeakSubscription;

namespace Core.Binding.Bindings;

/// <summary>
/// Follows a source path from a root object: reads its value, and, when observing, listens to
/// PropertyChanged of every object along the path, re-reading the rest of the path when a step
/// changes and raising <see cref="Changed"/>.
/// </summary>
internal sealed class SourcePathObserver : IDisposable
{
    private readonly SourcePath _path;
    private readonly object _root;
    private readonly bool _observe;
    private readonly object[] _owners;
    private readonly IDisposable[] _subscriptions;
    private bool _isDisposed;

    public SourcePathObserver(SourcePath path, object root, bool observe)
    {
        _path = path;
        _root = root;
        _observe = observe;
        _owners = new object[path.Steps.Count];
        _subscriptions = new IDisposable[path.Steps.Count];

        Rebuild(0, root);
    }

    public event Action Changed;

    public SourcePath Path => _path;

    /// <summary>
    /// False when an object along the path is null (or a read fails), so the value is not available.
    /// </summary>
    public bool TryGetValue(out object value)
    {
        value = null;

        if (_path.Steps.Count == 0)
        {
            value = _root;
            return _root != null;
        }

        var owner = _owners[^1];
        if (owner == null)
            return false;

        return TryRead(_path.Steps[^1], owner, out value);
    }

    /// <summary>
    /// Writes the last step of the path; false when the path ends on nothing writable.
    /// </summary>
    public bool TrySetValue(object value)
    {
        if (_path.Steps.Count == 0)
            return false;

        var step = _path.Steps[^1];
        var owner = _owners[^1];
        if (owner == null || !step.CanWrite)
            return false;

        step.SetValue(owner, value);
        return true;
    }

    private void Rebuild(int fromStep, object owner)
    {
        for (var i = fromStep; i < _owners.Length; i++)
        {
            _subscriptions[i]?.Dispose();
            _subscriptions[i] = null;
            _owners[i] = owner;

            if (owner == null)
                continue;

            if (_observe && owner is INotifyPropertyChanged notifying)
                _subscriptions[i] = notifying.WeakSubscribe(OnPropertyChanged);

            if (i < _owners.Length - 1)
                owner = TryRead(_path.Steps[i], owner, out var next) ? next : null;
        }
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (_isDisposed)
            return;

        for (var i = 0; i < _owners.Length; i++)
        {
            if (!ReferenceEquals(_owners[i], sender) || !_path.Steps[i].IsRaisedBy(e.PropertyName))
                continue;

            if (i < _owners.Length - 1)
                Rebuild(i + 1, TryRead(_path.Steps[i], sender, out var next) ? next : null);

            Changed?.Invoke();
            return;
        }
    }

    private static bool TryRead(SourcePathStep step, object owner, out object value)
    {
        try
        {
            value = step.GetValue(owner);
            return true;
        }
        catch (TargetInvocationException)
        {
            // An indexer without the key, or a getter failing on a half-built object: no value.
            value = null;
            return false;
        }
        catch (TargetException)
        {
            value = null;
            return false;
        }
    }

    public void Dispose()
    {
        _isDisposed = true;
        Changed = null;

        for (var i = 0; i < _subscriptions.Length; i++)
        {
            _subscriptions[i]?.Dispose();
            _subscriptions[i] = null;
            _owners[i] = null;
        }
    }
}
