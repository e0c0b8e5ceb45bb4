using Core.Container;

namespace Core.Binding.Interaction;

/// <summary>
/// Each view model gets its own interaction; a request without a bound view does nothing.
/// </summary>
[Export(InstanceKind.Transient, typeof(IViewInteraction))]
public class ViewInteraction : IViewInteraction
{
    public event EventHandler Requested;

    public void Request()
    {
        Requested?.Invoke(this, EventArgs.Empty);
    }
}
