/*
 * Five answers with implicit values, from Value1 = 0 to Value5 = 4.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum CryptoExperience
    {
        Value1,
        Value2,
        Value3,
        Value4,
        Value5
    }
}
