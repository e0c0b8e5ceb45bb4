/*
 * Five commitments valued 0 to 4, and NoRegularFinancialCommitments is 4.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum FinancialCommitments
    {
        Rent,
        Loan,
        MortgagePayments,
        Other,
        NoRegularFinancialCommitments
    }
}
