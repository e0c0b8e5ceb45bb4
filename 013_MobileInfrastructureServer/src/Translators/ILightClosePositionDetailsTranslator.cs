/*
 * Translates a light protobuf close-position detail into LightClosePositionDetails, using the
 * given symbol and trader account type as context, and returns the value directly.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Account;
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Translators;

public interface ILightClosePositionDetailsTranslator
{
    LightClosePositionDetails TryTranslateToDomain(
        ProtoLightClosePositionDetail protoClosePositionDetail,
        ISymbol symbolModel,
        AccountType traderAccountType);
}
