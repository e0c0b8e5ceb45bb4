/*
 * One queued change to an EventListenersCollection: clear, add or remove, with the listener and,
 * for adds, the uniqueness flag. Apply replays it through the collection's public methods, which
 * act directly when called from ResumeModifications with no postponement left. An unknown kind
 * throws ArgumentOutOfRangeException.
 */
namespace Mobile.Domain.Application.Events;

public struct EventListenerCollectionPostponedAction<TListener>
{
    private readonly EventListenerCollectionActionKind _kind;
    private readonly TListener _listener;
    private readonly bool _verifyListenerIsUnique;

    /// <summary>
    /// The uniqueness flag matters only for Add; Clear is built with a default listener that Apply
    /// ignores.
    /// </summary>
    public EventListenerCollectionPostponedAction(EventListenerCollectionActionKind kind, TListener listener, bool verifyListenerIsUnique = false)
    {
        _kind = kind;
        _listener = listener;
        _verifyListenerIsUnique = verifyListenerIsUnique;
    }

    public void Apply(EventListenersCollection<TListener> collection)
    {
        switch (_kind)
        {
            case EventListenerCollectionActionKind.Clear:
                collection.Clear();
                break;
            case EventListenerCollectionActionKind.Add:
                collection.Add(_listener, _verifyListenerIsUnique);
                break;
            case EventListenerCollectionActionKind.Remove:
                collection.Remove(_listener);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(_kind), _kind, $"Unknown Kind: {_kind}");
        }
    }
}
