/*
 * Pairs a CreateOrderClicked event with a public Raise method, so any holder of the interface can
 * trigger or observe the click.
 */
namespace Mobile.ViewModels.Controls.ActionButton;

public interface ICreateOrderClickedFromActionButtonEventSource
{
    event Action CreateOrderClicked;

    void Raise();
}
