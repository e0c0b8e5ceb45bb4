namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the total estimated net worth question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface ITotalEstimatedNetWorth : IQuestionnaireEnum<Enums.TotalEstimatedNetWorth?>
    {
    }
}
