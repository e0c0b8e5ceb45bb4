/*
 * Resolves a numeric payload type to a message class of this namespace through a static map that
 * is built on the first lookup and shared by every instance.
 */
using System;
using System.Collections.Generic;
using Core.Protobuf.Common;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Maps the blotter requests, responses and events.
    /// </summary>
    public class BlotterMessagesMapModule : IProtobufTypesMapModule
    {
        /// <summary>
        /// The filter goes by namespace, so a message class moved out of this namespace drops out
        /// of the map.
        /// </summary>
        private static readonly Lazy<IReadOnlyDictionary<uint, Type>> _map = new(() =>
            PayloadTypeMapBuilder.Build(type => type.Namespace == typeof(BlotterMessagesMapModule).Namespace
                                                && PayloadTypeMapBuilder.IsMessageName(type)));

        public Type TryGetProtoTypeFor(uint payloadType)
        {
            return PayloadTypeMapBuilder.TryGet(_map.Value, payloadType);
        }
    }
}
