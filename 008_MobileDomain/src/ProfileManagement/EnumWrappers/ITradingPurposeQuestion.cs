namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    /// <summary>
    /// Answer to the trading purpose question, with its score. Value is null only for the blank answer.
    /// </summary>
    public interface ITradingPurposeQuestion : IQuestionnaireEnum<Enums.TradingPurpose?>
    {
    }
}
