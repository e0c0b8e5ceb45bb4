/*
 * Seven distinct color values, each given a second plain-name alias with the same underlying
 * value, so the alias and its original compare equal.
 */
namespace Mobile.Domain.Broker
{
    public enum BrokerLogoColor
    {
        ColorFF375F,
        ColorBF5AF2,
        Color5E5CE6,
        Color0A84FF,
        Color32D74B,
        ColorFF9F0A,
        Color8E8E93,
        Red = ColorFF375F,
        Purple = ColorBF5AF2,
        Indigo = Color5E5CE6,
        Blue = Color0A84FF,
        Green = Color32D74B,
        Orange = ColorFF9F0A,
        Gray = Color8E8E93
    }
}
