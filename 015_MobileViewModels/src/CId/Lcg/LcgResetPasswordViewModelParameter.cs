namespace Mobile.ViewModels.CId.Lcg;

/// <summary>
/// The e-mail address the reset password screen starts with.
/// </summary>
public class LcgResetPasswordViewModelParameter
{
    public LcgResetPasswordViewModelParameter(string email)
    {
        Email = email;
    }

    public string Email { get; }
}
