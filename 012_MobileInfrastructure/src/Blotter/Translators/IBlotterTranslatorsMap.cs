/*
 * Declares lookups keyed by ProtoBlotterItemType that give the payload Type and the
 * IBlotterPayloadTranslator for that type, plus bulk conversion of item-type sequences between the
 * proto and domain enums in both directions. The mapping need not be one-to-one, since a payload
 * translator reports an array of domain types.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;
using Core.Protobuf.Blotter;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IBlotterTranslatorsMap
    {
        Type GetProtoPayloadType(ProtoBlotterItemType protoBlotterItemType);
        IBlotterPayloadTranslator GetTranslator(ProtoBlotterItemType itemType);
        /// <summary>
        /// Returns a read-only list, so the result length can differ from the input count when one
        /// proto type maps to several domain types.
        /// </summary>
        IReadOnlyList<BlotterItemType> ToDomainTypes(IEnumerable<ProtoBlotterItemType> protoBlotterItemTypes);
        IReadOnlyList<ProtoBlotterItemType> ToProtoTypes(IEnumerable<BlotterItemType> domainBlotterItemTypes);
    }
}
