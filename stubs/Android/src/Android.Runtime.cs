// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	/// <summary>Gives a .NET type (or member) its Java name; Java.Lang.Class.ForName and the layout inflater find types by it.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property
		| AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Struct, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		private static readonly ConcurrentDictionary<string, Type> _typesByJavaName = new ConcurrentDictionary<string, Type>();

		public RegisterAttribute(string name) { Name = name; }
		public RegisterAttribute(string name, string signature, string connector) : this(name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
		public int ApiSince { get; set; }

		/// <summary>The Java name of a type: its [Register] name, else its lower-cased namespace and its name.</summary>
		public static string JavaName(Type type)
		{
			var register = type.GetCustomAttribute<RegisterAttribute>(false);
			return Normalize(register?.Name ?? (type.Namespace?.ToLowerInvariant() + "." + type.Name));
		}

		/// <summary>Finds a loaded type by a Java name ("a.b.C" or "a/b/C"), or by its .NET full name ignoring case.</summary>
		public static Type FindType(string javaName)
		{
			var key = Normalize(javaName);
			if (_typesByJavaName.TryGetValue(key, out var known)) return known;
			var found = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => !a.IsDynamic)
				.SelectMany(SafeTypes)
				.FirstOrDefault(t => JavaName(t) == key || string.Equals(t.FullName, key, StringComparison.OrdinalIgnoreCase));
			if (found != null) _typesByJavaName[key] = found;
			return found;
		}

		private static string Normalize(string name) => name?.Replace('/', '.').Replace('$', '.');

		private static Type[] SafeTypes(Assembly assembly)
		{
			try { return assembly.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
		}
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers { get; set; }
		public bool Conditional { get; set; }
	}

	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs(Exception exception) { Exception = exception; }
		public Exception Exception { get; }
		public bool Handled { get; set; }
	}

	/// <summary>The runtime's hook for exceptions that reach Java code: the host raises it.</summary>
	public static class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		/// <summary>Raises UnhandledExceptionRaiser; returns whether a handler marked it handled.</summary>
		public static bool RaiseThrowable(Exception exception)
		{
			var args = new RaiseThrowableEventArgs(exception);
			UnhandledExceptionRaiser?.Invoke(null, args);
			return args.Handled;
		}
	}

	/// <summary>A Java array of objects.</summary>
	public sealed class JavaArray : Java.Lang.Object
	{
		public JavaArray(Java.Lang.Object[] items) { Items = items; }
		public Java.Lang.Object[] Items { get; }
		public int Count => Items.Length;
		public Java.Lang.Object this[int index] => Items[index];
	}

	public static class Extensions
	{
		/// <summary>Casts a Java peer to another peer type.</summary>
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null) return null;
			if (instance is TResult result) return result;
			throw new InvalidCastException($"{instance.GetType().FullName} is not a {typeof(TResult).FullName}");
		}
	}
}
