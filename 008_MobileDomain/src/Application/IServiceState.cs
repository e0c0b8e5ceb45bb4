/*
 * A service state that exposes its Name as a string.
 */
namespace Mobile.Domain.Application;

public interface IServiceState
{
  string Name { get; }
}
