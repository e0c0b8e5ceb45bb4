/*
 * Builds ClosePositionDetails from a protobuf close-position detail, using the given symbol and
 * account type as context, and returns it directly.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Account;
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Translators;

public interface IClosePositionDetailsTranslator
{
    ClosePositionDetails TryTranslateToDomain(ProtoClosePositionDetail protoClosePositionDetail,
        ISymbol symbol,
        AccountType accountType);
}
