/*
 * Sets a default shape on a drawing when the implementation finds one is needed.
 */
namespace Mobile.Domain.Drawings
{
    public interface IShapePresentedInSheetPanelService
    {
        void SetDefaultShapeIfNeeded(IMainThreadDrawing mainThreadDrawing);
    }
}
