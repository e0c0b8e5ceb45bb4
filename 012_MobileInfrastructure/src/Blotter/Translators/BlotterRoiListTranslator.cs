/*
 * Builds a list of ROI points from the server's time-weighted ROI records. It first waits for the
 * user time service, because timestamps are converted to user time. Empty input yields two flat
 * points based on the all-time rate. A single record is duplicated. Two or more records are sorted
 * by timestamp, turned into time-weighted values and handed to the ROI calculator.
 */
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.Common;
using Core.Protobuf.Common.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Extensions;
using Mobile.Domain.Extensions.Copy;
using Mobile.Domain.Time;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Blotter.Translators
{
  [Export(typeof(IBlotterRoiListTranslator))]
  public class BlotterRoiListTranslator : IBlotterRoiListTranslator
  {
    private readonly ILocalTimeService _localTimeService;
    private readonly IRoiCalculator _roiCalculator;
    private readonly IUserTimeService _userTimeService;

    public BlotterRoiListTranslator(IUserTimeService userTimeService, ILocalTimeService localTimeService, IRoiCalculator roiCalculator)
    {
      _userTimeService = userTimeService;
      _localTimeService = localTimeService;
      _roiCalculator = roiCalculator;
    }

    public async Task<IReadOnlyList<Roi>> Translate(IList<ProtoTWRoi> rawRois, decimal allTimeTwroiRate, IPublicCancellationToken cancellationToken)
    {
      // This must finish before any UtcToUserTime call in the helpers below.
      await _userTimeService.ReadyAsync(cancellationToken);

      IEnumerable<Roi> roiValues;

      switch (rawRois.Count)
      {
        case 0:
          // With i = 0 and 1 this gives local now and now plus one second, both carrying the
          // all-time rate, so even empty input produces two points.
          roiValues = Enumerable.Range(0, 2).Select(i => new Roi(_localTimeService.LocalNow.AddSeconds(i), allTimeTwroiRate.RoiValueInRateToPercent()));
          break;

        case 1:
          // The record is translated once and the same Roi is repeated, so the list again has two
          // points.
          roiValues = Enumerable.Repeat(TranslateRoi(rawRois.Single()), 2);
          break;

        default:
          // Records are ordered ascending by Unix milliseconds. The query is lazy and runs when
          // the calculator enumerates it.
          var twRois = rawRois
            .OrderBy(roi => roi.Timestamp)
            .Select(CreateTimeWeightedRoi);

          roiValues = _roiCalculator.CalculateRoi(twRois);
          break;
      }

      return roiValues.ToArray();
    }

    private Roi TranslateRoi(ProtoTWRoi protoTwroi)
    {
      var timestamp = _userTimeService.UtcToUserTime(UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoTwroi.Timestamp));

      // Unlike CreateTimeWeightedRoi, this also applies RoiValueInRateToPercent, because a single
      // record bypasses the calculator.
      var roi = protoTwroi.Value.ToPercentFromServerPercent();

      return new Roi(timestamp, roi.RoiValueInRateToPercent());
    }

    private ITimeWeightedRoi CreateTimeWeightedRoi(ProtoTWRoi protoTwroi)
    {
      var timestamp = _userTimeService.UtcToUserTime(UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoTwroi.Timestamp));

      var roi = protoTwroi.Value.ToPercentFromServerPercent();

      return new TimeWeightedRoi(timestamp, roi);
    }
  }
}
