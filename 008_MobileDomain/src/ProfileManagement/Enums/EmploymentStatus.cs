/*
 * Five statuses, from Employed = 0 to Student = 4, in declaration order.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum EmploymentStatus
    {
        Employed,
        SelfEmployed,
        Retired,
        Unemployed,
        Student
    }
}
