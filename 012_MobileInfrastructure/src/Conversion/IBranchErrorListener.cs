/*
 * Declares a void callback that receives an error as a string.
 */
namespace Mobile.Infrastructure.Conversion
{
    public interface IBranchErrorListener
    {
        void OnBranchError(string error);
    }
}
