/*
 * Reports whether connecting is allowed and raises an event when that changes.
 */
namespace Mobile.Infrastructure.Server.Connections;

public interface IConnectionAllowanceService
{
    bool IsConnectionAllowed { get; }

    event Action AllowanceChanged;
}
