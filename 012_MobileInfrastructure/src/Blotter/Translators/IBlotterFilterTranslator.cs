using Mobile.Domain.Blotter.Filter;
using Core.Protobuf.Blotter;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IBlotterFilterTranslator
    {
        /// <summary>
        /// updateNeeded is an out parameter and is therefore assigned on every normal return.
        /// Callers decide from it whether to persist ToProto of the returned filter.
        /// </summary>
        IBlotterFilter ToDomain(ProtoBlotterFilter protoFilter, out bool updateNeeded);
        ProtoBlotterFilter ToProto(IBlotterFilter domainFilter);
    }
}
