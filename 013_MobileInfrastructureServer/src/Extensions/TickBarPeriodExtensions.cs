/*
 * Converts a domain tick bar volume to the protobuf tick bar period with the same tick count, in
 * one direction only.
 */
using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.TickCharts;

namespace Mobile.Infrastructure.Server.Extensions;

/// <summary>
/// Covers 26 volumes from 2 to 1000 ticks: every step from 2 to 10, then 15 through 30 by fives,
/// then 40, 50, 60, 80, 90, 100, 150, 200, 250, 300, 500, 750 and 1000.
/// </summary>
public static class TickBarPeriodExtensions
{
    /// <summary>
    /// Each arm pairs names with equal numbers, for example Tick25 to TICKBAR_25. A TickBarVolume
    /// value without an arm, including one added to the enum later, throws
    /// ArgumentOutOfRangeException. A new volume therefore needs an arm here before it can be
    /// converted.
    /// </summary>
    public static ProtoTickbarPeriod ToProto(this TickBarVolume tickBarVolume) => tickBarVolume switch
    {
        TickBarVolume.Tick2 => ProtoTickbarPeriod.TICKBAR_2,
        TickBarVolume.Tick3 => ProtoTickbarPeriod.TICKBAR_3,
        TickBarVolume.Tick4 => ProtoTickbarPeriod.TICKBAR_4,
        TickBarVolume.Tick5 => ProtoTickbarPeriod.TICKBAR_5,
        TickBarVolume.Tick6 => ProtoTickbarPeriod.TICKBAR_6,
        TickBarVolume.Tick7 => ProtoTickbarPeriod.TICKBAR_7,
        TickBarVolume.Tick8 => ProtoTickbarPeriod.TICKBAR_8,
        TickBarVolume.Tick9 => ProtoTickbarPeriod.TICKBAR_9,
        TickBarVolume.Tick10 => ProtoTickbarPeriod.TICKBAR_10,
        TickBarVolume.Tick15 => ProtoTickbarPeriod.TICKBAR_15,
        TickBarVolume.Tick20 => ProtoTickbarPeriod.TICKBAR_20,
        TickBarVolume.Tick25 => ProtoTickbarPeriod.TICKBAR_25,
        TickBarVolume.Tick30 => ProtoTickbarPeriod.TICKBAR_30,
        TickBarVolume.Tick40 => ProtoTickbarPeriod.TICKBAR_40,
        TickBarVolume.Tick50 => ProtoTickbarPeriod.TICKBAR_50,
        TickBarVolume.Tick60 => ProtoTickbarPeriod.TICKBAR_60,
        TickBarVolume.Tick80 => ProtoTickbarPeriod.TICKBAR_80,
        TickBarVolume.Tick90 => ProtoTickbarPeriod.TICKBAR_90,
        TickBarVolume.Tick100 => ProtoTickbarPeriod.TICKBAR_100,
        TickBarVolume.Tick150 => ProtoTickbarPeriod.TICKBAR_150,
        TickBarVolume.Tick200 => ProtoTickbarPeriod.TICKBAR_200,
        TickBarVolume.Tick250 => ProtoTickbarPeriod.TICKBAR_250,
        TickBarVolume.Tick300 => ProtoTickbarPeriod.TICKBAR_300,
        TickBarVolume.Tick500 => ProtoTickbarPeriod.TICKBAR_500,
        TickBarVolume.Tick750 => ProtoTickbarPeriod.TICKBAR_750,
        TickBarVolume.Tick1000 => ProtoTickbarPeriod.TICKBAR_1000,
        _ => throw new ArgumentOutOfRangeException(nameof(tickBarVolume), tickBarVolume, null)
    };
}
