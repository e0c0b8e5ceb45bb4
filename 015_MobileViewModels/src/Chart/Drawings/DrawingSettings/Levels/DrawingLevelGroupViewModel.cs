/*
 * A named header row that a levels list puts in front of a group of level rows. The header text is
 * fixed when the row is built.
 */
using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

[Export(InstanceKind.OwnedInstance, typeof(IDrawingLevelGroupViewModel))]
public class DrawingLevelGroupViewModel : ViewModel, IDrawingLevelGroupViewModel
{
    public DrawingLevelGroupViewModel(string header)
    {
        Header = header;
    }

    public string Header { get; }
}
