using Mobile.Domain.Partner;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.Actions;

/// <summary>
/// Asks the trading server for the partner (introducing broker) of the current account.
/// </summary>
public interface IPartnerRequestPromise : IExecutablePromise<PartnerResponse>
{
}
