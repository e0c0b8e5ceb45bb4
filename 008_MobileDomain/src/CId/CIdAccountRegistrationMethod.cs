/*
 * Explicit values 0 to 3; EmailOrPhonePassword is an alias of Email at 0.
 */
namespace Mobile.Domain.CId
{
    public enum CIdAccountRegistrationMethod
    {
        Email = 0,
        EmailOrPhonePassword = Email,
        Facebook = 1,
        Google = 2,
        Apple = 3
    }
}
