// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Runtime;

namespace Android.Util
{
	/// <summary>The attributes of one element of a layout file.</summary>
	public interface IAttributeSet : IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string name);
		int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
		int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
		bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
		float GetAttributeFloatValue(string namespaceUri, string attribute, float defaultValue);
		string IdAttribute { get; }
		int StyleAttribute { get; }
	}

	/// <summary>An attribute set read from a layout element: names are kept with their prefix ("android:text").</summary>
	public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
		public const string AppNamespace = "http://schemas.android.com/apk/res-auto";

		private readonly List<(string ns, string name, string value)> _attributes;

		public XmlAttributeSet(IEnumerable<(string ns, string name, string value)> attributes)
		{
			_attributes = attributes.ToList();
		}

		public XmlAttributeSet(IDictionary<string, string> attributes)
			: this(attributes.Select(a => a.Key.StartsWith("android:", StringComparison.Ordinal)
				? (AndroidNamespace, a.Key.Substring(8), a.Value)
				: (a.Key.Contains(':') ? AppNamespace : null, a.Key.Contains(':') ? a.Key.Substring(a.Key.IndexOf(':') + 1) : a.Key, a.Value)))
		{
		}

		public int AttributeCount => _attributes.Count;
		public string GetAttributeName(int index) => _attributes[index].name;
		public string GetAttributeValue(int index) => _attributes[index].value;

		public string GetAttributeValue(string namespaceUri, string name)
		{
			foreach (var a in _attributes)
				if (a.name == name && (namespaceUri == null || a.ns == null || a.ns == namespaceUri)) return a.value;
			return null;
		}

		/// <summary>The value of an attribute in any namespace.</summary>
		public string Find(string name) => GetAttributeValue(null, name);

		public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
		{
			var value = GetAttributeValue(namespaceUri, attribute);
			return value != null && Content.Res.ResourceTable.TryGetIdOfReference(value, out var id) ? id : defaultValue;
		}

		public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue)
		{
			var value = GetAttributeValue(namespaceUri, attribute);
			if (value == null) return defaultValue;
			if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return Convert.ToInt32(value.Substring(2), 16);
			return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
		}

		public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue)
		{
			var value = GetAttributeValue(namespaceUri, attribute);
			// bool.TryParse accepts only true or false, in any letter case, so "1" yields
			// defaultValue here, whereas Android's parser counts "1" as true.
			return value == null ? defaultValue : bool.TryParse(value, out var b) ? b : defaultValue;
		}

		public float GetAttributeFloatValue(string namespaceUri, string attribute, float defaultValue)
		{
			var value = GetAttributeValue(namespaceUri, attribute);
			return value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
		}

		public string IdAttribute => GetAttributeValue(AndroidNamespace, "id");

		public int StyleAttribute
		{
			get
			{
				var style = GetAttributeValue(null, "style");
				return style != null && Content.Res.ResourceTable.TryGetIdOfReference(style, out var id) ? id : 0;
			}
		}
	}

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

	public enum DataType { Null = 0, Reference = 1, Attribute = 2, String = 3, Float = 4, Dimension = 5, IntDec = 16, IntHex = 17, IntBoolean = 18, IntColorArgb8 = 28, IntColorRgb8 = 29 }

	/// <summary>A resolved value: a resource id, a colour, a dimension or a string.</summary>
	public class TypedValue : Java.Lang.Object
	{
		public DataType Type { get; set; }
		public int Data { get; set; }
		public int ResourceId { get; set; }
		public string String { get; set; }
		public float Float { get; set; }

		/// <summary>
		/// Returns Float as stored and ignores both metrics and Data, unlike Android, where
		/// GetDimension decodes the unit packed in Data and scales it by the display metrics.
		/// </summary>
		public float GetDimension(DisplayMetrics metrics) => Float;

		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
		{
			ComplexUnitType.Px => value,
			ComplexUnitType.Dip => value * metrics.Density,
			ComplexUnitType.Sp => value * metrics.ScaledDensity,
			ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
			ComplexUnitType.In => value * metrics.Xdpi,
			ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
			_ => value
		};
	}

	/// <summary>The screen the stand-in plays; the host sets it (ANDROID_SCREEN=WIDTHxHEIGHT@DENSITY or the properties).</summary>
	public class DisplayMetrics : Java.Lang.Object
	{
		public DisplayMetrics()
		{
			// Android's DisplayMetrics constructor leaves every field zero until the system fills
			// it in. This stub reads ANDROID_SCREEN when it is constructed instead: "720x1280@2"
			// gives Density 2 and DensityDpi 320, and a value with no "@" gives Density 1.
			// ScaledDensity always equals Density, with no font scale.
			var screen = System.Environment.GetEnvironmentVariable("ANDROID_SCREEN");
			if (string.IsNullOrEmpty(screen)) screen = "1080x2340@2.75";
			var at = screen.Split('@');
			var size = at[0].Split('x');
			WidthPixels = int.Parse(size[0], CultureInfo.InvariantCulture);
			HeightPixels = int.Parse(size[1], CultureInfo.InvariantCulture);
			Density = at.Length > 1 ? float.Parse(at[1], CultureInfo.InvariantCulture) : 1f;
			ScaledDensity = Density;
			DensityDpi = (int)(Density * 160);
			Xdpi = Ydpi = DensityDpi;
		}

		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
		public float ScaledDensity { get; set; }
		public int DensityDpi { get; set; }
		public float Xdpi { get; set; }
		public float Ydpi { get; set; }
	}

	public enum LogPriority { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7 }

	/// <summary>Android's log: writes to the console's error stream.</summary>
	public static class Log
	{
		public static int WriteLine(LogPriority priority, string tag, string msg) => Write(priority.ToString().Substring(0, 1), tag, msg);
		public static int Verbose(string tag, string msg) => Write("V", tag, msg);
		public static int Debug(string tag, string msg) => Write("D", tag, msg);
		public static int Info(string tag, string msg) => Write("I", tag, msg);
		public static int Warn(string tag, string msg) => Write("W", tag, msg);
		public static int Error(string tag, string msg) => Write("E", tag, msg);

		private static int Write(string level, string tag, string msg)
		{
			var line = $"{level}/{tag}: {msg}";
			Console.Error.WriteLine(line);
			return line.Length;
		}
	}

	public class SparseArray : Java.Lang.Object
	{
		private readonly SortedDictionary<int, Java.Lang.Object> _items = new SortedDictionary<int, Java.Lang.Object>();
		public Java.Lang.Object Get(int key) => _items.TryGetValue(key, out var v) ? v : null;
		public void Put(int key, Java.Lang.Object value) => _items[key] = value;
		public int Size() => _items.Count;
	}

	public sealed class Size : Java.Lang.Object
	{
		public Size(int width, int height) { Width = width; Height = height; }
		public int Width { get; }
		public int Height { get; }
	}
}
