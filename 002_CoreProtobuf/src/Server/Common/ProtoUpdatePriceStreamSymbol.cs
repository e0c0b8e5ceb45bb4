/*
 * Declares an empty class with no members and no serializer attributes.
 */
namespace Core.Protobuf.Server.Common;

public class ProtoUpdatePriceStreamSymbol
{
}
