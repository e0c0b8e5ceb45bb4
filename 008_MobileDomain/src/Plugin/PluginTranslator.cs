/*
 * Converts a protobuf algorithm record into a PluginInfo domain object. Most fields come from the
 * nested AlgoInfo, while the nickname and user id come from the outer record. The local settings
 * for the plugin are looked up by AlgorithmId, which also creates and registers default settings
 * for a plugin not seen before.
 */
using Core.Container;
using Core.Protobuf.Social;

namespace Mobile.Domain.Plugin
{
    [Export(InstanceKind.Singleton, typeof(IPluginTranslator))]
    public class PluginTranslator : IPluginTranslator
    {
        private readonly IPluginsPersistenceService _pluginsPersistenceService;

        public PluginTranslator(IPluginsPersistenceService pluginsPersistenceService)
        {
            _pluginsPersistenceService = pluginsPersistenceService;
        }

        public IPluginInfo ToDomain(ProtoSLAlgoInfo protoObject)
        {
            return new PluginInfo(protoObject.AlgoInfo.AlgorithmId,
                                  protoObject.AlgoInfo.ProductTitle,
                                  protoObject.AlgoInfo.PictureUrl,
                                  protoObject.AlgoInfo.Description,
                                  protoObject.NickName,
                                  protoObject.UserId,
                                  protoObject.AlgoInfo.HashSum,
                                  _pluginsPersistenceService.GetMemento(protoObject.AlgoInfo.AlgorithmId));
        }
    }
}
