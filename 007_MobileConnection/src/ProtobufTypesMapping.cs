/*
 * Looks up the .NET type for a numeric payload type by asking each map module in turn; the first
 * non-null answer wins.
 */
using System;
using Core.Protobuf.Common;

namespace Mobile.Connection
{
	public class ProtobufTypesMapping
	{
		private readonly IProtobufTypesMapModule[] _modules;

		public ProtobufTypesMapping(params IProtobufTypesMapModule[] modules)
		{
			_modules = modules;
		}

		public Type this[uint payloadType]
		{
			get
			{
				var type = TryGetType(payloadType);
				if (type != null)
				{
					return type;
				}

				// The indexer throws for an unknown payload type, while ContainsPayloadType
				// answers false for it.
				throw new InvalidOperationException($"Protobuf message type not found for: {payloadType}");
			}
		}

		private Type TryGetType(uint payloadType)
		{
			foreach (var module in _modules)
			{
				var type = module.TryGetProtoTypeFor(payloadType);
				if (type != null)
				{
					return type;
				}
			}

			return null;
		}

		public bool ContainsPayloadType(uint payloadType)
		{
			return TryGetType(payloadType) != null;
		}
	}
}
