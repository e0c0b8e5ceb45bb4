/*
 * A settings entry for a drawing's levels whose only behaviour is a command that opens the levels
 * list page for that drawing. The command is built once in the constructor and released in
 * Dispose.
 */
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

public class DrawingLevelsParameterViewModel : ViewModel, IDrawingLevelsParameterViewModel
{
    public DrawingLevelsParameterViewModel(
        IMainThreadDrawing drawing,
        INavigationCommandFactory navigationCommandFactory)
    {
        // The drawing travels in the navigation parameter; the list page reads it in its
        // InitializeAsync.
        ClickCommand = navigationCommandFactory.Create(typeof(IDrawingLevelsListViewModel), new DrawingLevelsListParameter { Drawing = drawing });
    }

    public INavigationCommand ClickCommand { get; }

    public override void Dispose()
    {
        ClickCommand.Dispose();

        base.Dispose();
    }
}
