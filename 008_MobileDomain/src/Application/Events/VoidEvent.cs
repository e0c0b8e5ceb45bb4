/*
 * Event that accepts and discards every add and remove, so it never holds or calls listeners.
 */
namespace Mobile.Domain.Application.Events;

[Serializable]
public class VoidEvent<TListener> : IEvent<TListener>
{
    public void AddListener(TListener listener, bool verifyListenerIsUnique = true)
    {
    }

    public void RemoveListener(TListener listener)
    {
    }
}
