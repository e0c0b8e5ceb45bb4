/*
 * Builds an untyped request object from the emailOrCtid string.
 */
namespace Mobile.Domain.CId
{
    public interface IForgotCIdPasswordRequestFactory
    {
        object Create(string emailOrCtid);
    }
}
