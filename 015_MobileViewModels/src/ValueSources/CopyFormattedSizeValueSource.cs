/*
 * Produces a formatted size string for one symbol through ICopySizeFormatter. The
 * ValueSourcePerDependency base holds the value. A culture change calls Invalidate so the string
 * is recalculated with the new culture. Dispose detaches the culture listener before the base
 * cleanup runs.
 */
using Mobile.Domain.Copy;
using Mobile.Domain.Localization;
using Mobile.Domain.Sizes;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.ValueSources;

public class CopyFormattedSizeValueSource : ValueSourcePerDependency<string>, ICurrentCultureChangedListener
{
    private readonly ICopySizeFormatter _copySizeFormatter;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly Size _size;
    private readonly ICIdSymbolInfo _symbol;

    public CopyFormattedSizeValueSource(
        ICIdSymbolInfo symbol,
        Size size,
        ICopySizeFormatter copySizeFormatter,
        ICurrentCultureService currentCultureService)
    {
        _symbol = symbol;
        _size = size;
        _copySizeFormatter = copySizeFormatter;
        _currentCultureService = currentCultureService;

        // Subscribing in the constructor means the source is live from creation; Dispose must undo
        // this registration.
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
    }

    public void OnCurrentCultureChanged() => Invalidate();

    /// <summary>
    /// Only symbol and size go to the formatter, so the culture that applies is whatever the
    /// formatter reads at call time.
    /// </summary>
    protected override string CalculateValue() => _copySizeFormatter.Format(_size, _symbol);

    public override void Dispose()
    {
        // Removes the constructor's registration so the culture event stops notifying a disposed
        // source.
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

        base.Dispose();
    }
}
