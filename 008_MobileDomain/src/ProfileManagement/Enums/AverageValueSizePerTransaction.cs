/*
 * Three sizes valued 0 to 2, and the default is Low.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum AverageValueSizePerTransaction
    {
        Low,
        Average,
        High
    }
}
