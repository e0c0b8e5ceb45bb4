namespace Mobile.Infrastructure.Persistence.Migration;

/// <summary>
/// The storage version a migration script brings the stored mementoes to: major, minor and script
/// number. Versions compare by major, then minor, then script, so 3.10.2 comes after 3.2.2.
/// </summary>
public readonly record struct ScriptVersion(int Major, int Minor, int Script) : IComparable<ScriptVersion>
{
	public static ScriptVersion Zero { get; } = new(0, 0, 0);

	public static ScriptVersion BuildFrom(int major, int minor, int script)
	{
		if (major < 0 || minor < 0 || script < 0)
		{
			throw new ArgumentOutOfRangeException(nameof(major), $"Negative script version {major}.{minor}.{script}");
		}

		return new ScriptVersion(major, minor, script);
	}

	/// <summary>
	/// Reads the form ToString writes ("3.10.2"); anything else gives false.
	/// </summary>
	public static bool TryParse(string text, out ScriptVersion version)
	{
		version = Zero;
		var parts = text?.Split('.');
		if (parts is not { Length: 3 }
		    || !int.TryParse(parts[0], out var major) || major < 0
		    || !int.TryParse(parts[1], out var minor) || minor < 0
		    || !int.TryParse(parts[2], out var script) || script < 0)
		{
			return false;
		}

		version = new ScriptVersion(major, minor, script);
		return true;
	}

	public int CompareTo(ScriptVersion other)
	{
		var result = Major.CompareTo(other.Major);
		if (result != 0)
		{
			return result;
		}

		result = Minor.CompareTo(other.Minor);
		return result != 0 ? result : Script.CompareTo(other.Script);
	}

	public static bool operator <(ScriptVersion left, ScriptVersion right) => left.CompareTo(right) < 0;

	public static bool operator >(ScriptVersion left, ScriptVersion right) => left.CompareTo(right) > 0;

	public static bool operator <=(ScriptVersion left, ScriptVersion right) => left.CompareTo(right) <= 0;

	public static bool operator >=(ScriptVersion left, ScriptVersion right) => left.CompareTo(right) >= 0;

	public override string ToString() => $"{Major}.{Minor}.{Script}";
}
