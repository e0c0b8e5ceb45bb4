/*
 * Four answers, from Value1 = 0 to Value4 = 3, in declaration order.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum MarginQuestion
    {
        Value1,
        Value2,
        Value3,
        Value4
    }
}
