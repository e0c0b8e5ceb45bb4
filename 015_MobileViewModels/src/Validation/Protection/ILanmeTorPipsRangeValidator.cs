/*
 * Returns the range error text for a LanmeTor value given in pips.
 */
namespace Mobile.ViewModels.Validation.Protection
{
    public interface ILanmeTorPipsRangeValidator
    {
        string GetErrorFor(decimal pipsValue);
    }
}
