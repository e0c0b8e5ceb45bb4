using System;
using System.Collections.Generic;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// Maps the social model classes that carry a payload type of their own.
    /// </summary>
    public class SocialModelMessagesMapModule : IProtobufTypesMapModule
    {
        private static readonly Lazy<IReadOnlyDictionary<uint, Type>> _map = new(() =>
            PayloadTypeMapBuilder.Build(type => type.Namespace == typeof(SocialModelMessagesMapModule).Namespace
                                                && !PayloadTypeMapBuilder.IsMessageName(type)));

        public Type TryGetProtoTypeFor(uint payloadType)
        {
            return PayloadTypeMapBuilder.TryGet(_map.Value, payloadType);
        }
    }
}
