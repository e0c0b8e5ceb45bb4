namespace Mobile.Domain.Chat.Attachments;

/// <summary>
/// Ratio is 0, the default. FixedSize example: 400x200 with width set to 100 gives 100x50.
/// </summary>
public enum ImageScaleType
{
	/// <summary>
	///     Scale by specified ratio. For example if ratio = 2, the image will be scaled two times (ratio 2:1)
	/// </summary>
	Ratio,

	/// <summary>
	///     Scale to fixed size using ratio. One side of the image is scaled to the specified size and the other one is scaled to keep the ratio of the original image.
	/// </summary>
	FixedSize
}
