/*
 * Five statuses valued 0 to 4, and a default value is Draft.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum Status
    {
        Draft,
        Submitted,
        Validated,
        Rejected,
        RevisionRequired
    }
}
