/*
 * Declares the LanmeTor price source as a marker over a per-dependency nullable decimal value
 * source, adding no members of its own.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using System;
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources
{
    public interface ITargetLanmeTorValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
