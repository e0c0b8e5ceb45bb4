using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Builds a payload type to class map from the message classes of this assembly: every
    /// concrete IHasPayloadType class with a parameterless constructor that the selector accepts
    /// is created once and asked for its payload type. Classes are visited in order of full name,
    /// and the first class found for a number keeps it.
    /// </summary>
    internal static class PayloadTypeMapBuilder
    {
        public static IReadOnlyDictionary<uint, Type> Build(Func<Type, bool> selector)
        {
            var map = new Dictionary<uint, Type>();

            var messageTypes = typeof(IHasPayloadType).Assembly.GetTypes()
                .Where(type => type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters)
                .Where(type => typeof(IHasPayloadType).IsAssignableFrom(type))
                .Where(type => type.GetConstructor(Type.EmptyTypes) != null)
                .Where(selector)
                .OrderBy(type => type.FullName, StringComparer.Ordinal);

            foreach (var type in messageTypes)
            {
                var payloadType = ((IHasPayloadType)Activator.CreateInstance(type)).PayloadType;
                map.TryAdd(payloadType, type);
            }

            return map;
        }

        /// <summary>
        /// The enum type of the class's own PayloadType property, or null when it has none.
        /// </summary>
        public static Type GetPayloadTypeEnum(Type type)
        {
            var property = type.GetProperty("PayloadType", BindingFlags.Public | BindingFlags.Instance);
            return property?.PropertyType.IsEnum == true ? property.PropertyType : null;
        }

        public static bool IsMessageName(Type type)
        {
            return type.Name.EndsWith("Req", StringComparison.Ordinal)
                   || type.Name.EndsWith("Res", StringComparison.Ordinal)
                   || type.Name.EndsWith("Event", StringComparison.Ordinal);
        }

        public static Type TryGet(IReadOnlyDictionary<uint, Type> map, uint payloadType)
        {
            return map.TryGetValue(payloadType, out var type) ? type : null;
        }
    }
}
