// Stand-in for the Android build's resource step (aapt2 + the .NET resource designer): reads an app's res/ folder and writes
// the designer class _Microsoft.Android.Resource.Designer.ResourceConstant with an id for every resource in it.
// Ids follow aapt2's scheme 0x7fTTEEEE: types in name order, entries in name order within a type, except what
// res/values*/public.xml fixes (<public type="attr" name="x" id="0x7f030000"/>), which keeps its type and entry numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

public class GenerateResourceDesigner : Task
{
	[Required] public string ResourceDirectory { get; set; }
	[Required] public string OutputFile { get; set; }

	private static readonly Dictionary<string, string> ClassOfType = new Dictionary<string, string>
	{
		["anim"] = "Animation", ["animator"] = "Animator", ["array"] = "Array", ["attr"] = "Attribute", ["bool"] = "Boolean",
		["color"] = "Color", ["dimen"] = "Dimension", ["drawable"] = "Drawable", ["font"] = "Font", ["fraction"] = "Fraction",
		["id"] = "Id", ["integer"] = "Integer", ["interpolator"] = "Interpolator", ["layout"] = "Layout", ["menu"] = "Menu",
		["mipmap"] = "Mipmap", ["plurals"] = "Plurals", ["raw"] = "Raw", ["string"] = "String", ["style"] = "Style",
		["transition"] = "Transition", ["xml"] = "Xml",
	};

	private readonly SortedDictionary<string, SortedSet<string>> _entries = new SortedDictionary<string, SortedSet<string>>(StringComparer.Ordinal);
	private readonly Dictionary<(string type, string name), int> _pinned = new Dictionary<(string, string), int>();
	private readonly SortedDictionary<string, List<string>> _styleables = new SortedDictionary<string, List<string>>(StringComparer.Ordinal);

	public override bool Execute()
	{
		try
		{
			foreach (var folder in Directory.GetDirectories(ResourceDirectory).OrderBy(d => d, StringComparer.Ordinal))
			{
				var type = Path.GetFileName(folder).Split('-')[0];
				foreach (var file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
				{
					if (type == "values") ReadValues(file);
					else ReadFile(type, file);
				}
			}
			var ids = AssignIds();
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(OutputFile)));
			var text = Write(ids);
			if (!File.Exists(OutputFile) || File.ReadAllText(OutputFile) != text) File.WriteAllText(OutputFile, text);
			return !Log.HasLoggedErrors;
		}
		catch (Exception e) when (e is IOException || e is System.Xml.XmlException || e is InvalidDataException)
		{
			Log.LogError("Android resources: " + e.Message);
			return false;
		}
	}

	private void Add(string type, string name, string file)
	{
		if (!ClassOfType.ContainsKey(type)) throw new InvalidDataException($"{file}: unknown resource type '{type}'");
		if (!_entries.TryGetValue(type, out var set)) _entries[type] = set = new SortedSet<string>(StringComparer.Ordinal);
		set.Add(name.Replace('.', '_'));
	}

	private void ReadFile(string type, string file)
	{
		var name = Path.GetFileName(file);
		var dot = name.IndexOf('.');
		Add(type, dot < 0 ? name : name.Substring(0, dot), file);
		if (!file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) return;
		foreach (var attribute in XDocument.Load(file).Descendants().SelectMany(e => e.Attributes()))
			if (attribute.Value.StartsWith("@+id/", StringComparison.Ordinal)) Add("id", attribute.Value.Substring(5), file);
	}

	private void ReadValues(string file)
	{
		foreach (var e in XDocument.Load(file).Root.Elements())
		{
			var name = (string)e.Attribute("name");
			switch (e.Name.LocalName)
			{
				case "string": case "color": case "dimen": case "bool": case "integer": case "style": case "plurals": case "fraction":
					Add(e.Name.LocalName, name, file);
					break;
				case "string-array": case "integer-array": case "array":
					Add("array", name, file);
					break;
				case "item":
					Add((string)e.Attribute("type") ?? throw new InvalidDataException($"{file}: <item name=\"{name}\"> has no type"), name, file);
					break;
				case "attr":
					AddAttr(e, file);
					break;
				case "declare-styleable":
					var attrs = new List<string>();
					foreach (var a in e.Elements("attr"))
					{
						var attrName = (string)a.Attribute("name");
						if (attrName.Contains(':')) throw new InvalidDataException($"{file}: {name}: platform attribute {attrName} in a styleable is not supported");
						AddAttr(a, file);
						attrs.Add(attrName);
					}
					_styleables[name.Replace('.', '_')] = attrs;
					break;
				case "public":
					var type = (string)e.Attribute("type");
					var id = Convert.ToInt32((string)e.Attribute("id"), 16);
					_pinned[(type, name.Replace('.', '_'))] = id;
					Add(type, name, file);
					break;
			}
		}
	}

	private void AddAttr(XElement e, string file)
	{
		Add("attr", (string)e.Attribute("name"), file);
		// Enum and flag values of an attribute are ids too (R.id), as aapt makes them.
		foreach (var value in e.Elements().Where(v => v.Name.LocalName == "enum" || v.Name.LocalName == "flag"))
			Add("id", (string)value.Attribute("name"), file);
	}

	private Dictionary<(string type, string name), int> AssignIds()
	{
		var typeIds = new Dictionary<string, int>();
		foreach (var pin in _pinned)
		{
			var typeId = (pin.Value >> 16) & 0xff;
			if ((pin.Value >> 24) != 0x7f) throw new InvalidDataException($"public {pin.Key.type}/{pin.Key.name}: id 0x{pin.Value:x8} is not in package 0x7f");
			if (typeIds.TryGetValue(pin.Key.type, out var known) && known != typeId)
				throw new InvalidDataException($"public {pin.Key.type}/{pin.Key.name}: type id 0x{typeId:x2} differs from 0x{known:x2}");
			typeIds[pin.Key.type] = typeId;
		}
		if (typeIds.Values.Distinct().Count() != typeIds.Count) throw new InvalidDataException("public.xml gives two types one type id");
		var nextType = 1;
		foreach (var type in _entries.Keys.Where(t => !typeIds.ContainsKey(t)))
		{
			while (typeIds.ContainsValue(nextType)) nextType++;
			typeIds[type] = nextType++;
		}
		var ids = new Dictionary<(string, string), int>();
		foreach (var (type, names) in _entries.Select(p => (p.Key, p.Value)))
		{
			var used = new HashSet<int>(_pinned.Where(p => p.Key.type == type).Select(p => p.Value & 0xffff));
			var next = 0;
			foreach (var name in names)
			{
				if (_pinned.TryGetValue((type, name), out var pinned)) { ids[(type, name)] = pinned; continue; }
				while (used.Contains(next)) next++;
				ids[(type, name)] = (0x7f << 24) | (typeIds[type] << 16) | next++;
			}
		}
		return ids;
	}

	private string Write(Dictionary<(string type, string name), int> ids)
	{
		var s = new StringBuilder();
		s.Append("// Generated at build time by stubs/Android/build/GenerateResourceDesigner.cs from the app's res/ folder; do not edit.\n");
		s.Append("namespace _Microsoft.Android.Resource.Designer\n{\n\tpublic partial class ResourceConstant\n\t{\n");
		foreach (var type in _entries.Keys.OrderBy(t => ClassOfType[t], StringComparer.Ordinal))
		{
			s.Append("\t\tpublic partial class ").Append(ClassOfType[type]).Append("\n\t\t{\n");
			foreach (var name in _entries[type])
				s.Append("\t\t\tpublic const int ").Append(name).Append(" = 0x").Append(ids[(type, name)].ToString("x8")).Append(";\n");
			s.Append("\t\t}\n");
		}
		s.Append("\t\tpublic partial class Styleable\n\t\t{\n");
		foreach (var styleable in _styleables)
		{
			// As aapt does: the attributes of a styleable in id order; Name_attr is the index of attr in that array.
			var attrs = styleable.Value.OrderBy(a => ids[("attr", a.Replace('.', '_'))]).ToList();
			s.Append("\t\t\tpublic static int[] ").Append(styleable.Key).Append(" = new int[] { ")
				.Append(string.Join(", ", attrs.Select(a => "0x" + ids[("attr", a.Replace('.', '_'))].ToString("x8")))).Append(" };\n");
			for (var i = 0; i < attrs.Count; i++)
				s.Append("\t\t\tpublic const int ").Append(styleable.Key).Append('_').Append(attrs[i].Replace('.', '_')).Append(" = ").Append(i).Append(";\n");
		}
		s.Append("\t\t}\n\t}\n}\n");
		return s.ToString();
	}
}
