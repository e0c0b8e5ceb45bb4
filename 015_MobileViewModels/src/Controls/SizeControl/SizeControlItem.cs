/*
 * One entry of a predefined size list: the number shown and the Size it stands for. The disabled
 * flag is the only state that can change after construction, through SetIsDisabled.
 */
using Mobile.Domain.Sizes;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public class SizeControlItem
    {
        public SizeControlItem(decimal displayValue, Size size, bool isDisabled = false)
        {
            DisplayValue = displayValue;
            Size = size;
            IsDisabled = isDisabled;
        }

        public decimal DisplayValue { get; }

        public Size Size { get; }

        public bool IsDisabled { get; private set; }

        public void SetIsDisabled(bool isDisabled)
        {
            IsDisabled = isDisabled;
        }
    }
}
