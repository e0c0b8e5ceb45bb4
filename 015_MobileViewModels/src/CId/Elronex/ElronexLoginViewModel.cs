namespace Mobile.ViewModels.CId.Elronex;

/// <summary>
/// The Elronex brand's login screen. That brand's screens are not part of this build; the type is named
/// only in the balance line's list of screens that hide it, so nothing is created from it.
/// </summary>
public abstract class ElronexLoginViewModel
{
}
