using System;
using Core.Container;

namespace Mobile.Domain.EconomicCalendar;

/// <summary>
/// The header of one day's economic events in a timeline.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IEconomicEventGroupInfo))]
public class EconomicEventGroupInfo : IEconomicEventGroupInfo
{
    public EconomicEventGroupInfo(DateTime dateUserTime)
    {
        DateUserTime = dateUserTime;
    }

    public DateTime DateUserTime { get; }
}
