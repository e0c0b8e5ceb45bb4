namespace Mobile.Domain.Application.Events.Simple;

/// <summary>
/// An event whose listeners receive one value each time it is raised.
/// </summary>
public interface ISimpleEvent<T> : IEvent<ISimpleEventListener<T>>
{
}
