namespace Mobile.Domain.Application.Themes;

public enum Theme
{
  /// <summary>
  /// Light is 0, so default(Theme) is Light.
  /// </summary>
  Light = 0,
  Dark = 1,
  Slate = 2,
  /// <summary>
  /// Follows the device: a picture made for sharing (the closing-deal chart) uses it.
  /// </summary>
  System = 3
}
