/*
 * Records why an account was created; it is passed to the account controllers and carried by
 * AccountCreatedEventArgs.
 */
namespace Mobile.Domain.Account
{
    public enum AccountCreationReason
    {
        GenericAccountCreation,
        FirstAccountCreation,
        RegularOnMainButtonPressed,
        AutoByDefaultAccount,
        AfterSampleAccountVerification
    }
}
