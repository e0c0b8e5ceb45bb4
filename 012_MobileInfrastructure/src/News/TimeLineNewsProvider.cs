/*
 * Builds a flat economic calendar timeline: events are sorted by UTC time, and each run of events
 * on the same user-local date is preceded by a day header from the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.Time;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.News
{
    [Export(InstanceKind.Shared, typeof(ITimeLineNewsProvider))]
    public class TimeLineNewsProvider : ReadyStatusWrapper, ITimeLineNewsProvider
    {
        private readonly Func<DateTime, IEconomicEventGroupInfo> _newsGroupFactory;

        private readonly IUserTimeService _userTimeService;

        public TimeLineNewsProvider(
            [NotNull] IUserTimeService userTimeService,
            Func<DateTime, IEconomicEventGroupInfo> newsGroupFactory
        ) : base(userTimeService)
        {
            _userTimeService = userTimeService;
            _newsGroupFactory = newsGroupFactory;
        }

        public IEconomicCalendarItemInfo[] GetNewsWithGroups(IEnumerable<IEconomicEventInfo> news)
        {
            if (!IsReady)
            {
                throw new InvalidOperationException($"{nameof(ITimeLineNewsProvider)} is not ready.");
            }

            // GroupBy keeps groups in order of first appearance and keeps element order inside
            // each group, so sorting first makes both headers and events chronological. Example:
            // with a user offset of +2 hours, events at 23:30 UTC and 00:30 UTC the next day
            // become 01:30 and 02:30 on the same user date and share one header.
            var continersForSpecifiedDate = news
                .OrderBy(info => info.UtcDateTime)
                .GroupBy(n => _userTimeService.UtcToUserTime(n.UtcDateTime).Date, n => n,
                    (key,
                            g) => new
                            {
                                UserTimeDate = key,
                                News = g.ToList()
                            });

            var listWithNewsAndGropes = new List<IEconomicCalendarItemInfo>();

            foreach (var container in continersForSpecifiedDate)
            {
                var userTimeDate = container.UserTimeDate;
                // The factory receives only the date part, at midnight; an empty news sequence
                // produces an empty array.
                var newsDay = _newsGroupFactory(userTimeDate);

                listWithNewsAndGropes.Add(newsDay);
                listWithNewsAndGropes.AddRange(container.News);
            }

            return listWithNewsAndGropes.ToArray();
        }
    }
}
