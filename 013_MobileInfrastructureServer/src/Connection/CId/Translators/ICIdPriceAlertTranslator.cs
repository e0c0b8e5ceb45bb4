/*
 * Maps price alerts both ways between the ProtoCHPriceAlert message and the IPriceAlert domain
 * interface.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface ICIdPriceAlertTranslator
{
    IPriceAlert ToDomain( ProtoCHPriceAlert proto );
    ProtoCHPriceAlert ToProto( IPriceAlert domain );
}
