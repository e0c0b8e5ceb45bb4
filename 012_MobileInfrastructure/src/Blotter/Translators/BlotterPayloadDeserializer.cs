/*
 * Deserializes a raw blotter payload into the proto type that the translators map registers for
 * the item type, so a translator can later cast it. An unknown item type or a failed
 * deserialization yields null, and a failure is logged.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application;
using System;

namespace Mobile.Infrastructure.Blotter.Translators
{
  [Export(typeof(IBlotterPayloadDeserializer))]
  public class BlotterPayloadDeserializer : IBlotterPayloadDeserializer
  {
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterPayloadDeserializer));

    private readonly IBlotterTranslatorsMap _blotterTranslatorsMap;
    private readonly IProtoDeserializer _protoDeserializer;

    public BlotterPayloadDeserializer(IProtoDeserializer protoDeserializer, IBlotterTranslatorsMap blotterTranslatorsMap)
    {
      _protoDeserializer = protoDeserializer;
      _blotterTranslatorsMap = blotterTranslatorsMap;
    }

    public object Deserialize(byte[] protoPayload, ProtoBlotterItemType itemType)
    {
      var protoPayloadType = _blotterTranslatorsMap.GetProtoPayloadType(itemType);
      // Item types with no registered payload type return null without any attempt to deserialize.
      if (protoPayloadType == null)
      {
        return null;
      }

      try
      {
        return _protoDeserializer.Deserialize(protoPayload, protoPayloadType);
      }
      catch (Exception e)
      {
        // Any exception is logged at info level with the payload details, then as a dev error, and
        // control falls through to return null.
        _logger.Info(e, CreateLogMessageService.CreateDeserializeErrorMessage(protoPayload, itemType, protoPayloadType));
        _logger.DevError("Could not deserialize blotter message");
      }

      return null;
    }
  }
}
