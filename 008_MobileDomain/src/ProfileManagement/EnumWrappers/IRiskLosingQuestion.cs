namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the risk of losing question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IRiskLosingQuestion : IQuestionnaireEnum<Enums.RiskLosing?>
    {
    }
}
