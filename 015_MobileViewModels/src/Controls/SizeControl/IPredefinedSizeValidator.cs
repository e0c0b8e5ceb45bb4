/*
 * Answers whether a single decimal value is acceptable as a predefined size.
 */
namespace Mobile.ViewModels.Controls.SizeControl
{
    public interface IPredefinedSizeValidator
    {
        bool IsValid(decimal value);
    }
}
