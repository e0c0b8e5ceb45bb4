/*
 * Image compression settings in one of two modes, with ScaleType telling which fields apply: a
 * fixed width and height with Ratio 1, or a scale ratio with Width and Height 0.
 */
namespace Mobile.Domain.Chat.Attachments;

public readonly struct CompressImageOptions
{
    /// <summary>
    /// Quality 75 at a fixed 48 by 48.
    /// </summary>
    public static readonly CompressImageOptions PreviewImageOptions = new CompressImageOptions(75, 48, 48);

    public CompressImageOptions(int quality, int width, int height)
    {
        Quality = quality;
        ScaleType = ImageScaleType.FixedSize;
        Width = width;
        Height = height;
        Ratio = 1;
    }

    public CompressImageOptions(int quality, float ratio)
    {
        Quality = quality;
        ScaleType = ImageScaleType.Ratio;
        Height = 0;
        Width = 0;
        Ratio = ratio;
    }

    public int Quality { get; }

    public ImageScaleType ScaleType { get; }

    public int Height { get; }

    public int Width { get; }

    public float Ratio { get; }
}
