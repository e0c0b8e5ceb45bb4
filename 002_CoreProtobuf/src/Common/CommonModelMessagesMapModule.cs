using System;
using System.Collections.Generic;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Maps the classes of other namespaces that travel under the common payload types.
    /// </summary>
    public class CommonModelMessagesMapModule : IProtobufTypesMapModule
    {
        private static readonly Lazy<IReadOnlyDictionary<uint, Type>> _map = new(() =>
            PayloadTypeMapBuilder.Build(type => type.Namespace != typeof(ProtoMessage).Namespace
                                                && PayloadTypeMapBuilder.GetPayloadTypeEnum(type) == typeof(ProtoPayloadType)));

        public Type TryGetProtoTypeFor(uint payloadType)
        {
            return PayloadTypeMapBuilder.TryGet(_map.Value, payloadType);
        }
    }
}
