/*
 * Returns the protobuf version as a string and takes no parameters.
 */
namespace Mobile.Domain.Connection {
	public interface IProtobufVersionService {
		string GetProtobufVersion();
	}
}
