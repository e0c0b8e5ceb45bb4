/*
 * Two arrays of offsets for a deal, named OffsetBy and Offsetting.
 */
namespace Mobile.Domain.Deals
{
    public interface IDealOffsets
    {
        IOffset[] OffsetBy { get; }
        IOffset[] Offsetting { get; }
    }
}
