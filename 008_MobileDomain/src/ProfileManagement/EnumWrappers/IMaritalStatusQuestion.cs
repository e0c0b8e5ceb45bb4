namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the marital status question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IMaritalStatusQuestion : IQuestionnaireEnum<Enums.MaritalStatus?>
    {
    }
}
