/*
 * Drawing option for whether its lines extend to infinity, read and written through one property.
 */
namespace Mobile.Domain.Drawings.Beam
{
    public interface IDrawingWithExtendToInfinityOption
    {
        bool ExtendToInfinity { get; set; }
    }
}
