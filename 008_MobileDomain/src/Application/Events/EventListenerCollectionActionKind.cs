/*
 * Listener-collection action kinds with explicit values: Clear is 0, Add is 1 and Remove is 2.
 */
namespace Mobile.Domain.Application.Events
{
  public enum EventListenerCollectionActionKind
  {
    Clear = 0,
    Add = 1,
    Remove = 2
  }
}
