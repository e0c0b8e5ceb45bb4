/*
 * Supplies the ProtobufTypesMapping for the proto message types.
 */
namespace Mobile.Connection
{
	public interface IProtoMessageTypesProvider
	{
		ProtobufTypesMapping GetMapping();
	}
}
