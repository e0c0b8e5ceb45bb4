namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the relevant education question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IRelevantEducationQuestion : IQuestionnaireEnum<Enums.RelevantEducation?>
    {
    }
}
