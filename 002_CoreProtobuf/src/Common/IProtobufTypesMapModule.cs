using System;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Maps the payload type numbers of one message family to their classes.
    /// </summary>
    public interface IProtobufTypesMapModule
    {
        /// <summary>
        /// The class for payloadType, or null when this module does not know the number.
        /// </summary>
        Type TryGetProtoTypeFor(uint payloadType);
    }
}
