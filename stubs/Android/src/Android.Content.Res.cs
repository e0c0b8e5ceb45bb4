// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
	/// <summary>
	/// The app's resource table: ids come from the resource designer class (ResourceConstant) and the platform's
	/// Android.Resource; values (strings, colours, dimensions, styles) and layouts are read from res/ folders that the host
	/// loads with LoadFolder.
	/// </summary>
	public static class ResourceTable
	{
		private static readonly object _sync = new object();
		private static Dictionary<int, (string kind, string name)> _names;
		private static bool _hasDesigner;
		private static Dictionary<(string kind, string name), int> _ids;
		private static readonly Dictionary<(string kind, string name), string> _values = new Dictionary<(string, string), string>();
		private static readonly Dictionary<string, (string parent, Dictionary<string, string> items)> _styles = new Dictionary<string, (string, Dictionary<string, string>)>();
		private static readonly Dictionary<string, string> _layoutFiles = new Dictionary<string, string>();

		/// <summary>The kind names used in "@kind/name" references, by the designer class they map to.</summary>
		private static readonly Dictionary<string, string> _kindByClass = new Dictionary<string, string>
		{
			["Animation"] = "anim", ["Animator"] = "animator", ["Attribute"] = "attr", ["Boolean"] = "bool", ["Color"] = "color",
			["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Font"] = "font", ["Id"] = "id", ["Integer"] = "integer",
			["Layout"] = "layout", ["Menu"] = "menu", ["Mipmap"] = "mipmap", ["Raw"] = "raw", ["String"] = "string",
			["Style"] = "style", ["Xml"] = "xml"
		};

		static ResourceTable()
		{
			_values[("color", "Transparent")] = "#00000000";
			_values[("color", "White")] = "#FFFFFFFF";
			_values[("color", "Black")] = "#FF000000";
		}

		/// <summary>Configuration qualifiers whose folders are loaded after the default ones (e.g. "night", "de").</summary>
		public static ISet<string> Qualifiers { get; } = new HashSet<string>();

		private static void EnsureIds()
		{
			if (_names != null && _hasDesigner) return;
			var names = new Dictionary<int, (string, string)>();
			var ids = new Dictionary<(string, string), int>();
			// The app's designer class is generated into the app's assembly at build time (stubs/Android/build).
			var designer = AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant", false))
				.FirstOrDefault(t => t != null);
			// The app's names come last, so that its own @+id/Content is its id, not the platform's of that name.
			foreach (var root in new[] { typeof(Android.Resource), designer }.Where(t => t != null))
			{
				foreach (var nested in root.GetNestedTypes())
				{
					if (!_kindByClass.TryGetValue(nested.Name, out var kind)) continue;
					foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
					{
						var id = (int)field.GetRawConstantValue();
						names[id] = (kind, field.Name);
						ids[(kind, field.Name)] = id;
						ids[(kind, field.Name.Replace('_', '.'))] = id;
					}
				}
			}
			_names = names;
			_ids = ids;
			_hasDesigner = designer != null;
		}

		public static bool TryGetName(int id, out string kind, out string name)
		{
			lock (_sync)
			{
				EnsureIds();
				if (_names.TryGetValue(id, out var n)) { kind = n.kind; name = n.name; return true; }
				kind = name = null;
				return false;
			}
		}

		public static int GetId(string kind, string name)
		{
			lock (_sync)
			{
				EnsureIds();
				return _ids.TryGetValue((kind, name), out var id) ? id : 0;
			}
		}

		/// <summary>Reads "@kind/name", "@+id/name", "@android:kind/name", "?attr/name" or "?name".</summary>
		public static bool TryParseReference(string value, out string kind, out string name)
		{
			kind = name = null;
			if (string.IsNullOrEmpty(value) || (value[0] != '@' && value[0] != '?')) return false;
			var body = value.Substring(1).TrimStart('+');
			var colon = body.IndexOf(':');
			if (colon >= 0 && colon < body.IndexOf('/', StringComparison.Ordinal) || (colon >= 0 && !body.Contains('/'))) body = body.Substring(colon + 1);
			var slash = body.IndexOf('/');
			if (slash < 0)
			{
				if (value[0] != '?') return false;
				kind = "attr";
				name = body;
				return true;
			}
			kind = body.Substring(0, slash);
			name = body.Substring(slash + 1);
			return true;
		}

		public static bool TryGetIdOfReference(string value, out int id)
		{
			id = 0;
			if (!TryParseReference(value, out var kind, out var name)) return false;
			id = GetId(kind, name);
			if (id == 0) id = GetId(kind, name.Replace('.', '_'));
			return id != 0;
		}

		/// <summary>Loads res/values*/ *.xml (strings, colours, dimensions, booleans, integers, styles) and notes res/layout*/ files.</summary>
		public static void LoadFolder(string resPath)
		{
			lock (_sync)
			{
				var folders = System.IO.Directory.GetDirectories(resPath)
					.Select(d => (path: d, name: System.IO.Path.GetFileName(d)))
					.Select(d => (d.path, type: d.name.Split('-')[0], qualifiers: d.name.Split('-').Skip(1).ToArray()))
					.Where(d => d.qualifiers.All(Qualifiers.Contains))
					.OrderBy(d => d.qualifiers.Length)
					.ToList();
				foreach (var folder in folders)
				{
					foreach (var file in System.IO.Directory.GetFiles(folder.path, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
					{
						if (folder.type == "values") LoadValues(XDocument.Load(file));
						else if (folder.type == "layout") _layoutFiles[System.IO.Path.GetFileNameWithoutExtension(file)] = file;
						else if (folder.type == "color") _values[("color", System.IO.Path.GetFileNameWithoutExtension(file))] = ReadColorStateListDefault(file);
					}
				}
			}
		}

		private static string ReadColorStateListDefault(string file)
		{
			var items = XDocument.Load(file).Root?.Elements("item").ToList() ?? new List<XElement>();
			XNamespace android = XmlAttributeSet.AndroidNamespace;
			var last = items.LastOrDefault(i => i.Attributes().All(a => !a.Name.LocalName.StartsWith("state_", StringComparison.Ordinal))) ?? items.LastOrDefault();
			return (string)last?.Attribute(android + "color");
		}

		private static void LoadValues(XDocument document)
		{
			foreach (var e in document.Root.Elements())
			{
				var name = ((string)e.Attribute("name"))?.Replace('.', '_');
				if (name == null) continue;
				switch (e.Name.LocalName)
				{
					case "string":
						_values[("string", name)] = Unescape(e.Value);
						break;
					case "color":
					case "dimen":
					case "bool":
					case "integer":
						_values[(e.Name.LocalName, name)] = e.Value.Trim();
						break;
					case "item":
						var type = (string)e.Attribute("type");
						if (type != null) _values[(type, name)] = e.Value.Trim();
						break;
					case "style":
						var parent = (string)e.Attribute("parent");
						if (parent == null && name.Contains('_')) parent = name.Substring(0, name.LastIndexOf('_'));
						_styles[name] = (parent?.Replace("@style/", string.Empty).Replace('.', '_'),
							e.Elements("item").ToDictionary(i => ((string)i.Attribute("name")).Split(':').Last(), i => i.Value.Trim()));
						break;
				}
			}
		}

		private static string Unescape(string value) => value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n").Trim('"');

		/// <summary>Sets a value (for example a string) directly.</summary>
		public static void SetValue(string kind, string name, string value)
		{
			lock (_sync) _values[(kind, name)] = value;
		}

		public static bool TryGetValue(string kind, string name, out string value)
		{
			lock (_sync) return _values.TryGetValue((kind, name), out value);
		}

		public static string GetLayoutFile(string name)
		{
			lock (_sync) return _layoutFiles.TryGetValue(name, out var file) ? file : null;
		}

		/// <summary>The item of a style or one of its parents.</summary>
		public static bool TryGetStyleItem(string style, string attribute, out string value)
		{
			lock (_sync)
			{
				for (var s = style; s != null && _styles.TryGetValue(s, out var entry); s = entry.parent)
					if (entry.items.TryGetValue(attribute, out value)) return true;
				value = null;
				return false;
			}
		}

		public static bool HasStyle(string style)
		{
			lock (_sync) return style != null && _styles.ContainsKey(style);
		}
	}

	/// <summary>Resolves ids to values through the resource table.</summary>
	public class Resources : Java.Lang.Object
	{
		internal static Resources Application { get; } = new Resources();
		internal static Theme ApplicationTheme { get; } = Application.NewTheme(global::System.Environment.GetEnvironmentVariable("ANDROID_THEME") ?? "AppTheme");

		/// <summary>
		/// This instance reads the same shared ResourceTable as Application, so it resolves the
		/// app's ids as well, unlike Android's system Resources, which holds only framework
		/// resources.
		/// </summary>
		public static Resources System { get; } = new Resources();

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
		public Configuration Configuration { get; } = new Configuration();

		public Theme NewTheme() => new Theme(this, null);
		private Theme NewTheme(string style) => new Theme(this, style);

		public string GetResourceName(int resid)
		{
			if (!ResourceTable.TryGetName(resid, out var kind, out var name)) throw new NotFoundException($"Resource ID #0x{resid:x}");
			return (resid >> 24 == 1 ? "android" : AppIdentity.PackageNameValue) + ":" + kind + "/" + name;
		}

		public string GetResourceEntryName(int resid) => ResourceTable.TryGetName(resid, out _, out var name) ? name : throw new NotFoundException($"Resource ID #0x{resid:x}");

		/// <summary>
		/// The defPackage argument is ignored and the name is looked up as a plain entry of kind
		/// defType, unlike Android, which searches the given package and also accepts a full
		/// "package:type/entry" name.
		/// </summary>
		public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.GetId(defType, name);

		internal string RawValue(int id, string expectedKind)
		{
			if (!ResourceTable.TryGetName(id, out var kind, out var name)) throw new NotFoundException($"Resource ID #0x{id:x}");
			if (!ResourceTable.TryGetValue(kind, name, out var value)) throw new NotFoundException($"{kind}/{name} (#0x{id:x}) has no value; load the res folder with ResourceTable.LoadFolder");
			return value;
		}

		/// <summary>Follows @kind/name references to a literal value.</summary>
		internal static string Resolve(string value, Theme theme)
		{
			for (var i = 0; i < 16 && value != null; i++)
			{
				if (!ResourceTable.TryParseReference(value, out var kind, out var name)) return value;
				if (kind == "attr")
				{
					if (theme == null || !theme.TryGetAttribute(name, out value)) return null;
					continue;
				}
				if (kind == "drawable" || kind == "layout" || kind == "id" || kind == "style") return value;
				if (!ResourceTable.TryGetValue(kind, name, out value)) return null;
			}
			return value;
		}

		public string GetString(int id) => Resolve(RawValue(id, "string"), null);

		/// <summary>The value of a resource, as a theme attribute lookup would give it.</summary>
		public void GetValue(int id, TypedValue outValue, bool resolveRefs)
		{
			if (!ResourceTable.TryGetName(id, out var kind, out _)) throw new NotFoundException($"Resource ID #0x{id:x}");
			var raw = RawValue(id, kind);
			var value = resolveRefs ? Resolve(raw, null) : raw;
			outValue.ResourceId = id;
			outValue.String = value;
			if (value != null && value.StartsWith("#", StringComparison.Ordinal)) { outValue.Type = DataType.IntColorArgb8; outValue.Data = Color.ParseColor(value).ToArgb; }
			else if (kind == "dimen") { outValue.Type = DataType.Dimension; outValue.Float = ParseDimension(value, DisplayMetrics); }
			else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) { outValue.Type = DataType.Float; outValue.Float = f; outValue.Data = (int)f; }
			else if (value == "true" || value == "false") { outValue.Type = DataType.IntBoolean; outValue.Data = value == "true" ? 1 : 0; }
			else outValue.Type = DataType.String;
		}
		public string GetString(int id, params Java.Lang.Object[] formatArgs) => Format(GetString(id), formatArgs);
		public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));

		internal static string Format(string format, object[] args)
		{
			var index = 0;
			var net = global::System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?[sdf]", m =>
				"{" + (m.Groups[1].Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) - 1 : index++) + "}");
			return string.Format(CultureInfo.CurrentCulture, net, args.Select(a => (object)a?.ToString()).ToArray());
		}

		public Color GetColor(int id) => GetColor(id, null);
		public Color GetColor(int id, Theme theme)
		{
			var value = Resolve(RawValue(id, "color"), theme);
			return value == null ? throw new NotFoundException($"color #0x{id:x}") : Color.ParseColor(value);
		}

		/// <summary>
		/// This always gives a single colour for every state, unlike Android, which inflates a
		/// selector resource into one colour per state set.
		/// </summary>
		public ColorStateList GetColorStateList(int id, Theme theme) => ColorStateList.ValueOf(GetColor(id, theme));

		public float GetDimension(int id) => ParseDimension(Resolve(RawValue(id, "dimen"), null), DisplayMetrics);
		public int GetDimensionPixelSize(int id) => (int)Math.Max(GetDimension(id) >= 0 ? 1 : 0, Math.Round(GetDimension(id)));
		public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);
		public bool GetBoolean(int id) => bool.Parse(Resolve(RawValue(id, "bool"), null));
		public int GetInteger(int id) => int.Parse(Resolve(RawValue(id, "integer"), null), CultureInfo.InvariantCulture);

		/// <summary>A colour resource gives a ColorDrawable; any other drawable id a Drawable that knows its id.</summary>
		public Drawable GetDrawable(int id, Theme theme)
		{
			if (!ResourceTable.TryGetName(id, out var kind, out var name)) throw new NotFoundException($"Resource ID #0x{id:x}");
			if (kind == "color") return new ColorDrawable(GetColor(id, theme));
			// Apart from colours, this gives an empty Drawable that carries only the id, unlike
			// Android, which inflates the drawable's XML or bitmap.
			return new Drawable { ResourceId = id };
		}

		/// <summary>Reads "16dp", "14sp", "2px", "1pt", "0.5in", "3mm" or a plain number of pixels.</summary>
		public static float ParseDimension(string value, DisplayMetrics metrics)
		{
			if (value == null) throw new NotFoundException("dimension");
			value = value.Trim();
			foreach (var (suffix, unit) in new[] { ("dip", ComplexUnitType.Dip), ("dp", ComplexUnitType.Dip), ("sp", ComplexUnitType.Sp), ("px", ComplexUnitType.Px), ("pt", ComplexUnitType.Pt), ("in", ComplexUnitType.In), ("mm", ComplexUnitType.Mm) })
				if (value.EndsWith(suffix, StringComparison.Ordinal))
					return TypedValue.ApplyDimension(unit, float.Parse(value.Substring(0, value.Length - suffix.Length), CultureInfo.InvariantCulture), metrics);
			return float.Parse(value, CultureInfo.InvariantCulture);
		}

		public class NotFoundException : Java.Lang.RuntimeException
		{
			public NotFoundException(string message) : base(message) { }
		}

		/// <summary>A theme: the applied styles, searched last-applied first, for attribute values.</summary>
		public sealed class Theme : Java.Lang.Object
		{
			private readonly Resources _resources;
			private readonly List<string> _styles = new List<string>();

			internal Theme(Resources resources, string style)
			{
				_resources = resources;
				if (style != null) _styles.Add(style.Replace('.', '_'));
			}

			public Resources Resources => _resources;

			public void ApplyStyle(int resId, bool force)
			{
				// The force flag is ignored and the style always takes precedence over those
				// applied before it, unlike Android, where a false force keeps attributes already
				// set in the theme.
				if (ResourceTable.TryGetName(resId, out _, out var name)) _styles.Insert(0, name);
			}

			public void SetTo(Theme other)
			{
				_styles.Clear();
				_styles.AddRange(other._styles);
			}

			internal bool TryGetAttribute(string name, out string value)
			{
				foreach (var style in _styles)
					if (ResourceTable.TryGetStyleItem(style, name, out value)) return true;
				value = null;
				return false;
			}

			/// <summary>Resolves a theme attribute; with resolveRefs, a colour or dimension reference is followed to its value.</summary>
			public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
			{
				if (!ResourceTable.TryGetName(resid, out _, out var name) || !TryGetAttribute(name, out var raw)) return false;
				outValue.ResourceId = 0;
				outValue.String = raw;
				if (ResourceTable.TryGetIdOfReference(raw, out var refId) && !raw.StartsWith("?", StringComparison.Ordinal))
				{
					outValue.ResourceId = refId;
					outValue.Type = DataType.Reference;
					outValue.Data = refId;
					if (!resolveRefs) return true;
				}
				var resolved = Resolve(raw, this);
				if (resolved == null) return outValue.ResourceId != 0;
				outValue.String = resolved;
				if (resolved.StartsWith("#", StringComparison.Ordinal))
				{
					outValue.Type = DataType.IntColorArgb8;
					outValue.Data = Color.ParseColor(resolved).ToArgb;
				}
				else if (char.IsDigit(resolved.FirstOrDefault()) || resolved.StartsWith("-", StringComparison.Ordinal))
				{
					if (resolved.Any(char.IsLetter))
					{
						outValue.Type = DataType.Dimension;
						outValue.Float = ParseDimension(resolved, _resources.DisplayMetrics);
					}
					else
					{
						outValue.Type = DataType.IntDec;
						outValue.Data = int.TryParse(resolved, out var i) ? i : 0;
						outValue.Float = float.Parse(resolved, CultureInfo.InvariantCulture);
					}
				}
				else if (resolved == "true" || resolved == "false")
				{
					outValue.Type = DataType.IntBoolean;
					outValue.Data = resolved == "true" ? 1 : 0;
				}
				else if (outValue.ResourceId == 0)
				{
					outValue.Type = DataType.String;
				}
				return true;
			}

			public TypedArray ObtainStyledAttributes(int[] attrs) => ObtainStyledAttributes(null, attrs, 0, 0);

			public TypedArray ObtainStyledAttributes(int resid, int[] attrs)
			{
				var style = ResourceTable.TryGetName(resid, out _, out var name) ? name : null;
				return new TypedArray(_resources, this, attrs.Select(a => LookUp(null, style, a)).ToArray());
			}

			/// <summary>
			/// The defStyleAttr argument is ignored, so no default style is read from the theme
			/// through it, unlike Android, which uses that attribute's style before falling back to
			/// defStyleRes.
			/// </summary>
			public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
			{
				string style = null;
				if (set != null && set.StyleAttribute != 0 && ResourceTable.TryGetName(set.StyleAttribute, out _, out var s)) style = s;
				else if (defStyleRes != 0 && ResourceTable.TryGetName(defStyleRes, out _, out var d)) style = d;
				return new TypedArray(_resources, this, attrs.Select(a => LookUp(set, style, a)).ToArray());
			}

			/// <summary>The value of an attribute: on the element, else in its style, else in the theme.</summary>
			private string LookUp(IAttributeSet set, string style, int attr)
			{
				if (!ResourceTable.TryGetName(attr, out _, out var name)) return null;
				var onElement = set?.GetAttributeValue(null, name);
				if (onElement == null && set != null && name.Length > 0)
					onElement = set.GetAttributeValue(null, char.ToLowerInvariant(name[0]) + name.Substring(1));
				if (onElement != null) return onElement;
				if (style != null && ResourceTable.TryGetStyleItem(style, name, out var inStyle)) return inStyle;
				return TryGetAttribute(name, out var inTheme) ? inTheme : null;
			}
		}
	}

	/// <summary>Values of the attributes asked for, by position.</summary>
	public class TypedArray : Java.Lang.Object
	{
		private readonly Resources _resources;
		private readonly Resources.Theme _theme;
		private readonly string[] _raw;

		internal TypedArray(Resources resources, Resources.Theme theme, string[] raw)
		{
			_resources = resources;
			_theme = theme;
			_raw = raw;
		}

		public int Length() => _raw.Length;
		public int IndexCount => _raw.Count(r => r != null);
		public bool HasValue(int index) => index < _raw.Length && _raw[index] != null;

		private string Value(int index) => index < _raw.Length ? Resources.Resolve(_raw[index], _theme) : null;

		public string GetString(int index) => Value(index);
		public Java.Lang.ICharSequence GetText(int index) => Value(index) is { } s ? new Java.Lang.String(s) : null;
		public bool GetBoolean(int index, bool defValue) => Value(index) is { } s && bool.TryParse(s, out var b) ? b : defValue;
		public int GetInt(int index, int defValue) => Value(index) is { } s ? ParseInt(s, defValue) : defValue;
		public int GetInteger(int index, int defValue) => GetInt(index, defValue);
		public float GetFloat(int index, float defValue) => Value(index) is { } s && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defValue;
		public float GetDimension(int index, float defValue) => Value(index) is { } s ? Resources.ParseDimension(s, _resources.DisplayMetrics) : defValue;
		/// <summary>
		/// This only rounds the parsed value, unlike Android, which also turns a nonzero dimension
		/// that rounds to zero into one pixel, or minus one for a negative dimension.
		/// </summary>
		public int GetDimensionPixelSize(int index, int defValue) => Value(index) is { } s ? (int)Math.Round(Resources.ParseDimension(s, _resources.DisplayMetrics)) : defValue;
		public int GetDimensionPixelOffset(int index, int defValue) => Value(index) is { } s ? (int)Resources.ParseDimension(s, _resources.DisplayMetrics) : defValue;
		public int GetLayoutDimension(int index, int defValue) => Value(index) switch
		{
			"match_parent" or "fill_parent" => -1,
			"wrap_content" => -2,
			{ } s => (int)Resources.ParseDimension(s, _resources.DisplayMetrics),
			_ => defValue
		};
		public Color GetColor(int index, int defValue) => Value(index) is { } s && s.StartsWith("#", StringComparison.Ordinal) ? Color.ParseColor(s) : new Color(defValue);
		public ColorStateList GetColorStateList(int index) => Value(index) is { } s && s.StartsWith("#", StringComparison.Ordinal) ? ColorStateList.ValueOf(Color.ParseColor(s)) : null;

		/// <summary>The resource id that the attribute names (e.g. @layout/x), or defValue.</summary>
		public int GetResourceId(int index, int defValue)
		{
			var raw = index < _raw.Length ? _raw[index] : null;
			for (var i = 0; i < 8 && raw != null && raw.StartsWith("?", StringComparison.Ordinal); i++)
				raw = ResourceTable.TryParseReference(raw, out _, out var name) && _theme.TryGetAttribute(name, out var v) ? v : null;
			return raw != null && ResourceTable.TryGetIdOfReference(raw, out var id) ? id : defValue;
		}

		public Drawable GetDrawable(int index)
		{
			var id = GetResourceId(index, 0);
			if (id != 0) return _resources.GetDrawable(id, _theme);
			return Value(index) is { } s && s.StartsWith("#", StringComparison.Ordinal) ? new ColorDrawable(Color.ParseColor(s)) : null;
		}

		private static int ParseInt(string s, int defValue)
		{
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return Convert.ToInt32(s.Substring(2), 16);
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defValue;
		}

		public void Recycle() => Dispose();
	}

	/// <summary>Colours by view state; the stand-in keeps one colour for every state.</summary>
	public class ColorStateList : Java.Lang.Object
	{
		private readonly int[][] _states;
		private readonly int[] _colors;

		public ColorStateList(int[][] states, int[] colors)
		{
			_states = states;
			_colors = colors;
		}

		public static ColorStateList ValueOf(Color color) => new ColorStateList(new[] { Array.Empty<int>() }, new[] { color.ToArgb });

		public int DefaultColor => _colors.Length == 0 ? 0 : _colors[_colors.Length - 1];

		/// <summary>The colour of the first entry whose states are all in stateSet.</summary>
		public int GetColorForState(int[] stateSet, int defaultColor)
		{
			for (var i = 0; i < _states.Length; i++)
			{
				if (_states[i].All(s => s > 0 ? stateSet.Contains(s) : !stateSet.Contains(-s))) return _colors[i];
			}
			return defaultColor;
		}
	}

	[Flags]
	public enum UiMode { NightUndefined = 0, NightNo = 16, NightYes = 32, NightMask = 48 }

	public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

	/// <summary>The device configuration: locale, orientation, night mode, screen size in dp.</summary>
	public class Configuration : Java.Lang.Object
	{
		/// <summary>
		/// A new Configuration here starts as portrait, day mode, 392 by 850 dp with a font scale
		/// of 1, unlike Android, whose constructor leaves these fields undefined (zero).
		/// </summary>
		public Configuration()
		{
			Locales = new Android.OS.LocaleList(new[] { Java.Util.Locale.Default });
		}

		public Configuration(Configuration other)
		{
			Locales = other.Locales;
			Orientation = other.Orientation;
			UiMode = other.UiMode;
			ScreenWidthDp = other.ScreenWidthDp;
			ScreenHeightDp = other.ScreenHeightDp;
			SmallestScreenWidthDp = other.SmallestScreenWidthDp;
			FontScale = other.FontScale;
		}

		public Android.OS.LocaleList Locales { get; set; }
		public Java.Util.Locale Locale
		{
			get => Locales.Get(0);
			set => Locales = new Android.OS.LocaleList(new[] { value });
		}
		public Orientation Orientation { get; set; } = Orientation.Portrait;
		public UiMode UiMode { get; set; } = UiMode.NightNo;
		public int ScreenWidthDp { get; set; } = 392;
		public int ScreenHeightDp { get; set; } = 850;
		public int SmallestScreenWidthDp { get; set; } = 392;
		public float FontScale { get; set; } = 1f;

		public void SetLocale(Java.Util.Locale locale) => Locale = locale;
		public void SetLocales(Android.OS.LocaleList locales) => Locales = locales;

		/// <summary>The layout direction of the primary locale's script (right to left for Arabic, Hebrew, …).</summary>
		public Android.Views.LayoutDirection LayoutDirection
		{
			get
			{
				try
				{
					var language = Locale?.Language;
					return !string.IsNullOrEmpty(language) && new System.Globalization.CultureInfo(language).TextInfo.IsRightToLeft
						? Android.Views.LayoutDirection.Rtl
						: Android.Views.LayoutDirection.Ltr;
				}
				catch (System.Globalization.CultureNotFoundException)
				{
					return Android.Views.LayoutDirection.Ltr;
				}
			}
		}
	}

	public class AssetManager : Java.Lang.Object
	{
		/// <summary>Assets are files under the folder in ANDROID_ASSETS (or ./assets).</summary>
		public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("ANDROID_ASSETS") ?? "assets", fileName));
	}
}

namespace Android.OS
{
	public sealed class LocaleList : Java.Lang.Object
	{
		private readonly Java.Util.Locale[] _locales;
		public LocaleList(Java.Util.Locale[] locales) { _locales = locales; }
		public int Size() => _locales.Length;
		public Java.Util.Locale Get(int index) => index < _locales.Length ? _locales[index] : null;
		public bool IsEmpty => _locales.Length == 0;
		public static LocaleList Default => new LocaleList(new[] { Java.Util.Locale.Default });
	}
}
