/*
 * A RecyclerView adapter over country codes computed once per instance, each row an ImageView that
 * FlagViewHolder binds to one code.
 */
using System.Globalization;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Mobile.Droid.miriNex.Converters;

namespace Mobile.Droid.miriNex.TestInstrumentation.AllFlags
{
	/// <summary>
	/// Every country flag the app has a drawable for, one image a row, in country code order.
	/// </summary>
	public class AllFlagsAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Region codes come from every specific culture whose name has a region part; for example,
		/// en-US and es-US both give US, which is kept once. Codes with no flag drawable are
		/// dropped, and the rest are sorted.
		/// </summary>
		private readonly string[] _countryCodes = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
			.Select(culture => culture.Name)
			.Where(name => name.Contains('-'))
			.Select(name => new RegionInfo(name).TwoLetterISORegionName)
			.Distinct()
			.Where(code => CountryCodeToFlagImageIdConverter.Convert(code).HasValue)
			.OrderBy(code => code)
			.ToArray();

		public override int ItemCount => _countryCodes.Length;

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			return new FlagViewHolder(new ImageView(parent.Context));
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			((FlagViewHolder)holder).Bind(_countryCodes[position]);
		}
	}
}
