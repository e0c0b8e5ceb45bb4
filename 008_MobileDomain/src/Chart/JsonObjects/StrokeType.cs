/*
 * Lists the line stroke styles, from Solid (value 0) to Lines.
 */
namespace Mobile.Domain.Chart.JsonObjects
{
	public enum StrokeType
	{
		Solid,
		Dots,
		DotsRare,
		DotsVeryRare,
		LinesDots,
		Lines
	}
}
