/*
 * Supplies an IServiceState through GetState.
 */
namespace Mobile.Domain.Application;

public interface ITroubleshootingServiceStateProvider
{
  IServiceState GetState();
}
