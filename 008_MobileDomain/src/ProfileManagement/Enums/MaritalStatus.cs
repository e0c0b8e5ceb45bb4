/*
 * Four statuses valued 0 to 3, and the default is Married.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum MaritalStatus
    {
        Married,
        MarriedWithKids,
        SingleParent,
        Single
    }
}
