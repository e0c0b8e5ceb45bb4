/*
 * Narrows an array of allowed leverages and returns the filtered array.
 */
namespace Mobile.ViewModels.CreateAccount.Live
{    
    public interface IAppropriatenessTestLeveragesFilter
    {
        int[] Filter(int[] allowedLeverages);
    }
}
