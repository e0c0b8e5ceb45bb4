/*
 * Converts a domain object into a protobuf message typed only as object.
 */
namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface ICIdCloudDomainToProtoTranslator<in TDomainObject>
{
    object ToProto( TDomainObject domainObject );
}
