/*
 * Holds a test's chart sheet kind in one property that both the UI-thread and the main-thread
 * reads return. SetValue writes it in place, so a test reads back its own value at once from
 * either side.
 */
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A chart's open sheet, set and read on the test's thread.
/// </summary>
public sealed class SheetContext : IThreadSafeContext<ChartSheetKind?>
{
    public ChartSheetKind? UiThreadValue => MainThreadValue;
    public ChartSheetKind? MainThreadValue { get; private set; }
    public void SetValue(ChartSheetKind? value) => MainThreadValue = value;
    public event Action ChangedInUiThread;
    public event Action ChangedInMainThread;
    public event DidChangeValueDelegate<ChartSheetKind?> DidChangeValueInMainThread;
    public event DidChangeValueDelegate<ChartSheetKind?> DidChangeValueInUIThread;
}
