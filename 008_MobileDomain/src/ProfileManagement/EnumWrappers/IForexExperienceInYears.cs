namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the forex experience question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IForexExperienceInYears : IQuestionnaireEnum<Enums.ForexExperienceInYears?>
    {
    }
}
