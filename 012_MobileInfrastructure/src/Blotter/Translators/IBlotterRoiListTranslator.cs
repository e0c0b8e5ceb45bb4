/*
 * Declares asynchronous, cancellable translation of a mutable list of ProtoTWRoi values, together
 * with a decimal all-time rate, into a read-only list of Roi.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Copy.Roi;
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IBlotterRoiListTranslator
    {
        Task<IReadOnlyList<Roi>> Translate(IList<ProtoTWRoi> rawRois, decimal allTimeTwroiRate,
            IPublicCancellationToken cancellationToken);
    }
}
