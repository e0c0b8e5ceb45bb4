/*
 * Holds two offset arrays as given: the deals this one is offset by and the deals it offsets.
 */
namespace Mobile.Domain.Deals
{
    public class DealOffsets : IDealOffsets
    {
        public DealOffsets(IOffset[] offsetBy, IOffset[] offsetting)
        {
            OffsetBy = offsetBy;
            Offsetting = offsetting;
        }

        public IOffset[] OffsetBy { get; }

        public IOffset[] Offsetting { get; }
    }
}
