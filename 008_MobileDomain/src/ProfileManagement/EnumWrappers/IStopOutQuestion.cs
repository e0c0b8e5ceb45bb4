namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Yes/no answer to the stop out question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface IStopOutQuestion : IQuestionnaireEnum<bool?>
    {
    }
}
