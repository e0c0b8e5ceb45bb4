namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the period of execution question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IPeriodOfExecutionQuestion : IQuestionnaireEnum<Enums.PeriodOfExecution?>
    {
    }
}
