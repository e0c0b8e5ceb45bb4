/*
 * Declares a disposable provider exposing a single IChartSymbolWrapper, the holder that splits the
 * symbol between a main-thread domain model and a UI-thread chart symbol.
 */
using Core.Tools.Threading.Asserts;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Instrumentation.ThreadZone;
using Core.Container;
using System;

namespace Mobile.ViewModels.Chart.Symbol;

public interface IChartSymbolProvider : IDisposable
{
    IChartSymbolWrapper SymbolWrapper { get; }
}
