/*
 * Listener that receives a value of type T through OnEvent.
 */
namespace Mobile.Domain.Application.Events.Simple;

public interface ISimpleEventListener<T>
{
  void OnEvent(T value);
}
