namespace Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;

/// <summary>
/// A point on the map, in degrees.
/// </summary>
public readonly record struct MapCoordinate(double Latitude, double Longitude);
