/*
 * Converts the domain algo type to its protobuf counterpart, with one case for each of the four
 * members.
 */
using Core.Protobuf.Social;
using System;

namespace Mobile.Domain.Algo
{
    public static class AlgoTypeExtensions
    {
        public static ProtoSLAlgoType ToProto(this AlgoType type)
        {
            switch (type)
            {
                case AlgoType.Bot:
                    return ProtoSLAlgoType.BOT;
                case AlgoType.Indicator:
                    return ProtoSLAlgoType.INDICATOR;
                case AlgoType.Plugin:
                    return ProtoSLAlgoType.PLUGIN;
                case AlgoType.WebPlugin:
                    return ProtoSLAlgoType.WEB_PLUGIN;
                default:
                    // Any other value, such as an integer cast to AlgoType outside the listed
                    // members, throws instead of mapping to a default.
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
