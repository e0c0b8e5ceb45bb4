/*
 * Applies an error-handling strategy to an authentication action result.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine;

public interface IAutoCreateAccountErrorHandleStrategyService
{
    void Handle( AuthenticationActionResult result );
}
