namespace Mobile.ViewModels.Base.MvcAbstractions;

/// <summary>
/// A platform view as the view models' controllers see it: gesture recognizers are attached to it,
/// and views that report their size extend it.
/// </summary>
public interface IView
{
}
