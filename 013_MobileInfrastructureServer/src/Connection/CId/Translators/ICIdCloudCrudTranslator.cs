/*
 * Turns hub-cloud create and update responses into the version of the affected cloud object.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface ICIdCloudCrudTranslator
{
    CIdCloudObjectVersion ToDomain( ProtoHubCloudCreateRes protoObject );
    CIdCloudObjectVersion ToDomain( ProtoHubCloudUpdateRes protoObject );
}
