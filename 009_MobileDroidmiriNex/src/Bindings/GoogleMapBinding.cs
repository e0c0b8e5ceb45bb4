using Android.Gms.Maps;
using Android.Gms.Maps.Model;

using Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Shows one place on a map: a marker at the coordinate, with the camera centred on it at city
/// zoom. A new coordinate replaces the marker.
/// </summary>
public sealed class GoogleMapBinding : AndroidTargetBinding<MapView, MapCoordinate>
{
	private const float CityZoom = 10f;

	public GoogleMapBinding(MapView target) : base(target)
	{
	}

	protected override void SetValueImpl(MapView target, MapCoordinate value)
		=> target.GetMapAsync(new MapReadyCallback(value));

	private sealed class MapReadyCallback : Java.Lang.Object, IOnMapReadyCallback
	{
		private readonly MapCoordinate _coordinate;

		public MapReadyCallback(MapCoordinate coordinate) => _coordinate = coordinate;

		public void OnMapReady(GoogleMap googleMap)
		{
			var position = new LatLng(_coordinate.Latitude, _coordinate.Longitude);
			googleMap.Clear();
			googleMap.AddMarker(new MarkerOptions().SetPosition(position));
			googleMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(position, CityZoom));
		}
	}
}
