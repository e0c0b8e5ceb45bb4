namespace Mobile.Domain.Repositories
{
    /// <summary>
    /// The GUI settings of the broker an account is being created for.
    /// </summary>
    public interface IAccountCreationGuiSettingsStorage : ICIdGuiSettingsStorage
    {
    }
}
