/*
 * Classifies why an attempt to create an account failed.
 */
namespace Mobile.Domain.Account;

public enum CreateAccountError
{
    Common,
    InsufficientBrokerFunds,
    Validation
}
