namespace Mobile.ViewModels.Accounts.Selector;

/// <summary>
/// The placeholder account shown by the selector while no linked account is available.
/// </summary>
public interface IDummyLinkedAccountViewModel : ILinkedAccountViewModel
{
}
