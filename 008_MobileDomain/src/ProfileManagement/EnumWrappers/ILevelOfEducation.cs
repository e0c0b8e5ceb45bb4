namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the level of education question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface ILevelOfEducation : IQuestionnaireEnum<Enums.LevelOfEducation?>
    {
    }
}
