/*
 * Explicit values 1 to 8 fix each member's number regardless of order, and 0 has no name.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum SourceOfIncome
    {
        PartnerParentFamily = 1,
        BenefitsBorrowing = 2,
        PrivatePension = 3,
        StatePension = 4,
        Other = 5,
        SavingsInvestments = 6,
        Employment = 7,
        Inheritance = 8
    }
}
