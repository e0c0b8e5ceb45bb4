namespace Mobile.ViewModels.Validation;

/// <summary>
/// When a validation adapter reports errors of a property.
/// </summary>
public enum ValidationMode
{
  /// <summary>
  /// Only after the property has changed; an all-properties notification counts for every
  /// property.
  /// </summary>
  OnPropertyChanged,

  /// <summary>
  /// Only after a notification that names the property.
  /// </summary>
  OnExactPropertyChanged,

  /// <summary>
  /// Always, even before any change.
  /// </summary>
  Always
}
