/*
 * Carries the symbol whose drawings are listed and an optional drawing to expand and scroll to.
 */
namespace Mobile.ViewModels.Chart.Drawings;

public class DrawingCollectionViewModelParameter
{
    public string SymbolName { get; init; } = null!;

    public string? DrawingId { get; init; }
}
