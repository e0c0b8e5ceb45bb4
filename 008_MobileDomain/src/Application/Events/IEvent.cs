/*
 * Event contract for adding and removing listeners; AddListener checks uniqueness unless
 * verifyListenerIsUnique is false.
 */
namespace Mobile.Domain.Application.Events
{
  public interface IEvent<in TListener>
  {
    void AddListener(TListener listener, bool verifyListenerIsUnique = true);

    void RemoveListener(TListener listener);
  }
}
