/*
 * Narrows the by-id entity service to deals without adding members.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Trading;
using Mobile.Infrastructure.Server.Translators;
using Mobile.Domain.Trade;

namespace Mobile.Infrastructure.Server.Deals;

public interface IDealByIdService : IDomainEntityByIdService<IDeal>
{
}
