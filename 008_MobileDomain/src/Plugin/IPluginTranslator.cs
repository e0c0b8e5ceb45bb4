/*
 * Converts a protobuf algo info message into a domain plugin info.
 */
using Core.Protobuf.Social;

namespace Mobile.Domain.Plugin
{
    public interface IPluginTranslator
    {
        IPluginInfo ToDomain(ProtoSLAlgoInfo protoObject);
    }
}
