// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Globalization;
using Java.Lang;

namespace Java.Util
{
	public sealed class Locale : Java.Lang.Object
	{
		public Locale(string language) : this(language, string.Empty) { }
		/// <summary>
		/// Language and country are kept as given, whereas Java's Locale lowercases the language
		/// and uppercases the country.
		/// </summary>
		public Locale(string language, string country)
		{
			Language = language ?? string.Empty;
			Country = country ?? string.Empty;
		}

		public string Language { get; }
		public string Country { get; }

		public static Locale Default => FromCulture(CultureInfo.CurrentCulture);

		public static Locale FromCulture(CultureInfo culture)
		{
			var parts = culture.Name.Split('-');
			return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : string.Empty);
		}

		/// <summary>
		/// An empty language gives an empty tag here; Java's toLanguageTag gives "und".
		/// </summary>
		public string ToLanguageTag() => Country.Length == 0 ? Language : Language + "-" + Country;
		public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
		public override bool Equals(object obj) => obj is Locale other && other.Language == Language && other.Country == Country;
		public override int GetHashCode() => ToString().GetHashCode();
	}
}

namespace Java.Util.Concurrent
{
	public interface IExecutor : Android.Runtime.IJavaObject
	{
		void Execute(IRunnable command);
	}

	public sealed class TimeUnit : Java.Lang.Object
	{
		private TimeUnit(TimeSpan unit) { Unit = unit; }
		public TimeSpan Unit { get; }

		public static TimeUnit Milliseconds { get; } = new TimeUnit(TimeSpan.FromMilliseconds(1));
		public static TimeUnit Seconds { get; } = new TimeUnit(TimeSpan.FromSeconds(1));
		public static TimeUnit Minutes { get; } = new TimeUnit(TimeSpan.FromMinutes(1));

		public TimeSpan ToTimeSpan(long amount) => TimeSpan.FromTicks(Unit.Ticks * amount);
	}

	public class TimeoutException : Java.Lang.Exception
	{
		public TimeoutException(string message) : base(message) { }
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File(string pathname) { Path = pathname; }
		public File(File parent, string child) { Path = System.IO.Path.Combine(parent.Path, child); }
		public File(string parent, string child) { Path = System.IO.Path.Combine(parent, child); }

		public string Path { get; }
		public string AbsolutePath => System.IO.Path.GetFullPath(Path);
		public string Name => System.IO.Path.GetFileName(Path);
		public File ParentFile => System.IO.Path.GetDirectoryName(AbsolutePath) is { } parent ? new File(parent) : null;

		public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
		public bool IsDirectory => System.IO.Directory.Exists(Path);
		public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;
		/// <summary>
		/// Here failures throw .NET IO exceptions, where Java's mkdirs and delete return false;
		/// deleting a non-empty directory also throws instead of returning false.
		/// </summary>
		public bool Mkdirs()
		{
			if (System.IO.Directory.Exists(Path)) return false;
			System.IO.Directory.CreateDirectory(Path);
			return true;
		}
		public bool Delete()
		{
			if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
			if (System.IO.Directory.Exists(Path)) { System.IO.Directory.Delete(Path); return true; }
			return false;
		}

		public override string ToString() => Path;
	}

	public class IOException : Java.Lang.Exception
	{
		public IOException() { }
		public IOException(string message) : base(message) { }
		public IOException(string message, System.Exception cause) : base(message, cause) { }
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message) : base(message) { }
	}
}

namespace Java.Net
{
	public class SocketException : Java.IO.IOException
	{
		public SocketException() { }
		public SocketException(string message) : base(message) { }
	}

	public class UnknownHostException : Java.IO.IOException
	{
		public UnknownHostException() { }
		public UnknownHostException(string message) : base(message) { }
	}

	public class SocketTimeoutException : Java.IO.IOException
	{
		public SocketTimeoutException(string message) : base(message) { }
	}
}

namespace Java.Nio
{
	public class Buffer : Java.Lang.Object
	{
	}

	public sealed class ByteBuffer : Buffer
	{
		private ByteBuffer(byte[] array) { Array = array; }
		public byte[] Array { get; }
		public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);
	}
}
