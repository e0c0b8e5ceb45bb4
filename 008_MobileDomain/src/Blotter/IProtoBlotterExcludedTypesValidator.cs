/*
 * Turns protobuf blotter item types into a valid sequence and reports through an out flag whether
 * the input was invalid.
 */
using System.Collections.Generic;
using Core.Protobuf.Blotter;

namespace Mobile.Domain.Blotter
{
    public interface IProtoBlotterExcludedTypesValidator
    {
        IEnumerable<ProtoBlotterItemType> CreateValidList(IEnumerable<ProtoBlotterItemType> protoBlotterItemTypes,
            out bool wasInvalid);
    }
}
