/*
 * A recycler view holder whose whole item view is an ImageView. Binding looks up the flag drawable
 * for a country code through the converter and shows it.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Converters;

namespace Mobile.Droid.miriNex.TestInstrumentation.AllFlags
{
	public class FlagViewHolder : RecyclerView.ViewHolder
	{
		private readonly ImageView _imageView;

		public FlagViewHolder(ImageView imageView) : base(imageView)
		{
			_imageView = imageView;
		}

		public void Bind(string countryCode)
		{
			var flagImageId = CountryCodeToFlagImageIdConverter.Convert(countryCode).NotNull();
			_imageView.SetImageResource(flagImageId);
		}
	}
}
