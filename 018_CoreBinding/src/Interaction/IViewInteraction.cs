namespace Core.Binding.Interaction;

/// <summary>
/// Lets a view model ask its view to do something (go back, reload): the view model calls
/// <see cref="Request"/>, the bound view handles <see cref="Requested"/>.
/// </summary>
public interface IViewInteraction
{
    event EventHandler Requested;

    void Request();
}
