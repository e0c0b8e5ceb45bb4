/*
 * Turns a received ProtoBlotterItem into a domain IBlotterItem in two stages. First the payload
 * bytes are deserialized according to the item type, then a per-type translator from
 * IBlotterTranslatorsMap builds the item. If either stage yields null, the single-item
 * TranslateAsync substitutes a placeholder from IUnknownBlotterItemFactory when ShowTestTools is
 * on, and returns null otherwise. The array overload runs that path for every item and drops the
 * nulls.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Blotter.Events;
using Mobile.Infrastructure.Blotter.Items;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Blotter.Translators
{
    [Export(InstanceKind.Singleton, typeof(IProtoBlotterItemTranslator))]
    public class ProtoBlotterItemTranslator : IProtoBlotterItemTranslator
    {
        private readonly IBlotterPayloadDeserializer _blotterPayloadDeserializer;
        private readonly IBlotterTranslatorsMap _blotterTranslatorsMap;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IProtoLogFormatter _protoLogFormatter;
        private readonly IUnknownBlotterItemFactory _unknownBlotterItemFactory;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ProtoBlotterItemTranslator));

        public ProtoBlotterItemTranslator(IBlotterTranslatorsMap blotterTranslatorsMap,
            IUnknownBlotterItemFactory unknownBlotterItemFactory,
            IBlotterPayloadDeserializer blotterPayloadDeserializer, IBuildConfiguration buildConfiguration,
            IProtoLogFormatter protoLogFormatter)
        {
            _blotterTranslatorsMap = blotterTranslatorsMap;
            _unknownBlotterItemFactory = unknownBlotterItemFactory;
            _blotterPayloadDeserializer = blotterPayloadDeserializer;
            _buildConfiguration = buildConfiguration;
            _protoLogFormatter = protoLogFormatter;
        }

        /// <summary>
        /// A null from TryTranslateAsync is replaced only when ShowTestTools is true; a non-null
        /// result is returned unchanged whatever the flag.
        /// </summary>
        public async Task<IBlotterItem?> TranslateAsync(ProtoBlotterItem protoBlotterItem, IPublicCancellationToken cancellationToken)
        {
            var result = await TryTranslateAsync(protoBlotterItem, cancellationToken);
            if (result == null)
            {
                var showTestTools = _buildConfiguration.ShowTestTools;

                if (showTestTools)
                {
                    return _unknownBlotterItemFactory.Create(protoBlotterItem);
                }
            }
            return result;
        }

        public async Task<IBlotterItem[]> TranslateAsync(ProtoBlotterItem[] protoItems, IPublicCancellationToken cancellationToken)
        {
            // All items are translated concurrently, and Task.WhenAll keeps input order: for [a,
            // b, c] where b yields null with test tools off, the result is [a', c'].
            var translated = await Task.WhenAll(protoItems.Select(i => TranslateAsync(i, cancellationToken)));
            return translated.Where(r => r != null).ToArray();
        }

        private async Task<IBlotterItem?> TryTranslateAsync(ProtoBlotterItem protoBlotterItem, IPublicCancellationToken cancellationToken)
        {
            // A null payload stops translation before anything is logged.
            var payload = _blotterPayloadDeserializer.Deserialize(protoBlotterItem.ItemPayload, protoBlotterItem.ItemType);
            if (payload == null)
                return null;

            var idForLog = protoBlotterItem.ItemId.ToStringOrNullValue();

            // The payload is logged before the translator lookup, so it is logged even when no
            // translator is registered for its type.
            _logger.Info($"Payload translated for id: {idForLog}. {_protoLogFormatter.FormatForLog(payload)}");

            var payloadTranslator = _blotterTranslatorsMap.GetTranslator(protoBlotterItem.ItemType);
            // Returning null instead of throwing leaves the choice between a placeholder and
            // dropping the item to TranslateAsync.
            if (payloadTranslator == null)
            {
                return null;
            }

            var translatedBlotterItem = await payloadTranslator.TranslateAsync(protoBlotterItem, payload, cancellationToken);

            _logger.Info($"Item translation finished for {idForLog}.");

            return translatedBlotterItem;
        }
    }
}
