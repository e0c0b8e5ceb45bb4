/*
 * Value source of a nullable decimal. It adds no members, so consumers read and watch the value
 * only through the IValueSourcePerDependency base.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.GuaranteedStopLoss;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers.ValueSources;

public interface ICurrentGslDistanceValueSource : IValueSourcePerDependency<decimal?>
{
}
