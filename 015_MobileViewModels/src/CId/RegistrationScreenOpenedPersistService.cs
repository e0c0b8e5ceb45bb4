using Core.Container;
using Mobile.ViewModels.Services.Analytic.Events;

namespace Mobile.ViewModels.CId;

/// <summary>
/// Whether the sign-up screen has not been opened yet, kept in the persisted
/// RegistrationScreenOpenedEventHandlerMemento (true until the screen first opens).
/// </summary>
[Export(typeof(IRegistrationScreenOpenedPersistService), InstanceKind.SingleInstance)]
public sealed class RegistrationScreenOpenedPersistService(Lazy<RegistrationScreenOpenedEventHandlerMemento> memento) : IRegistrationScreenOpenedPersistService
{
    public bool IsFirstOpening
    {
        get => memento.Value.IsFirstOpening;
        set => memento.Value.IsFirstOpening = value;
    }
}
