using Core.Protobuf.Social;
using System;

namespace Mobile.Domain.Algo
{
    public static class AlgoTypeExtensions
    {
        /// <summary>
        /// Throws ArgumentOutOfRangeException for any AlgoType value without a protocol
        /// counterpart.
        /// </summary>
        public static ProtoSLAlgoType ToProto(this AlgoType type)
        {
            switch (type)
            {
                case AlgoType.Bot:
                    return ProtoSLAlgoType.Bot;
                case AlgoType.Indicator:
                    return ProtoSLAlgoType.Indicator;
                case AlgoType.Plugin:
                    return ProtoSLAlgoType.Plugin;
                case AlgoType.WebPlugin:
                    return ProtoSLAlgoType.Webplugin;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
