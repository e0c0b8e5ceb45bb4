// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Runtime;
using Java.Interop;

namespace Java.Interop
{
	/// <summary>A peer of a Java object.</summary>
	public interface IJavaPeerable : IDisposable
	{
		JniObjectReference PeerReference { get; }
	}

	/// <summary>A reference to a Java object: valid until the object is disposed.</summary>
	public readonly struct JniObjectReference
	{
		public JniObjectReference(IntPtr handle) { Handle = handle; }
		public IntPtr Handle { get; }
		public bool IsValid => Handle != IntPtr.Zero;
	}

	/// <summary>Exports a method to Java under the given name (used for JavaScript bridges).</summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute() { }
		public ExportAttribute(string name) { Name = name; }
		public string Name { get; }
		public Type[] Throws { get; set; }
		public string SuperArgumentsString { get; set; }
	}
}

namespace Java.Lang
{
	/// <summary>Base of every Java peer: a handle that stays non-zero until the object is disposed.</summary>
	[Register("java/lang/Object")]
	public class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		private static long _lastHandle;
		private IntPtr _handle;

		/// <summary>
		/// Each new object takes the next value of a process-wide counter as its handle, so handles
		/// are distinct and non-zero; in .NET for Android a handle is a JNI reference to a newly
		/// created Java instance.
		/// </summary>
		public Object()
		{
			_handle = new IntPtr(Interlocked.Increment(ref _lastHandle));
		}

		/// <summary>
		/// The ownership argument is ignored here, and a zero handle gets a counter value; .NET for
		/// Android uses the ownership to decide whether to keep or delete the JNI reference.
		/// </summary>
		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			_handle = handle == IntPtr.Zero ? new IntPtr(Interlocked.Increment(ref _lastHandle)) : handle;
		}

		public IntPtr Handle => _handle;
		public JniObjectReference PeerReference => new JniObjectReference(_handle);

		public bool IsDisposed => _handle == IntPtr.Zero;

		public Class Class => Class.FromType(GetType());

		/// <summary>
		/// This only zeroes the handle after calling Dispose(bool); unlike .NET for Android, it
		/// releases no Java object or JNI reference.
		/// </summary>
		public void Dispose()
		{
			if (_handle == IntPtr.Zero) return;
			Dispose(true);
			_handle = IntPtr.Zero;
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public virtual Java.Lang.String ToJavaString() => new Java.Lang.String(ToString());

		public static implicit operator Object(string value) => value == null ? null : new Java.Lang.String(value);
		public static implicit operator Object(int value) => new Integer(value);
		public static implicit operator Object(bool value) => new Boolean(value);
		public static implicit operator Object(long value) => new Long(value);
		public static implicit operator Object(float value) => new Float(value);
		public static implicit operator Object(double value) => new Double(value);

		public static explicit operator string(Object value) => value?.ToString();

		/// <summary>An array of Java objects as one Java object (a Java array).</summary>
		public static implicit operator Object(Object[] value) => value == null ? null : new Android.Runtime.JavaArray(value);
		public static explicit operator int(Object value) => ((Integer)value).IntValue();
		public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
		public static explicit operator long(Object value) => ((Long)value).LongValue();
	}

	public interface ICharSequence : IJavaObject, IEnumerable<char>
	{
		char CharAt(int index);
		int Length();
		ICharSequence SubSequenceFormatted(int start, int end);
		string ToString();
	}

	public interface IRunnable : IJavaObject
	{
		void Run();
	}

	public interface IComparable : IJavaObject
	{
		int CompareTo(Object another);
	}

	public interface IIterable : IJavaObject
	{
	}

	public interface IAppendable : IJavaObject
	{
	}

	public sealed class String : Object, ICharSequence, IComparable
	{
		private readonly string _value;

		public String() : this(string.Empty) { }
		public String(string value) { _value = value ?? string.Empty; }

		public char CharAt(int index) => _value[index];
		public int Length() => _value.Length;
		public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));
		/// <summary>
		/// A null argument gives a positive result here, where Java's compareTo throws
		/// NullPointerException.
		/// </summary>
		public int CompareTo(Object another) => string.CompareOrdinal(_value, another?.ToString());
		public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		public override string ToString() => _value;
		public override bool Equals(object obj) => obj is String other && other._value == _value;
		public override int GetHashCode() => _value.GetHashCode();
		public static implicit operator String(string value) => value == null ? null : new String(value);
	}

	public class Runnable : Object, IRunnable
	{
		private readonly Action _action;
		public Runnable() { }
		public Runnable(Action handler) { _action = handler; }
		public virtual void Run() => _action?.Invoke();
	}

	public abstract class Number : Object
	{
		public abstract double DoubleValue();
		public virtual float FloatValue() => (float)DoubleValue();
		public virtual int IntValue() => (int)DoubleValue();
		public virtual long LongValue() => (long)DoubleValue();
		/// <summary>
		/// Float and Double use this invariant .NET text, so 1.0 prints as "1" and 0.1f as
		/// "0.10000000149011612", where Java prints "1.0" and "0.1".
		/// </summary>
		public override string ToString() => DoubleValue().ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public sealed class Integer : Number
	{
		private readonly int _value;
		public Integer(int value) { _value = value; }
		public override double DoubleValue() => _value;
		public override int IntValue() => _value;
		public static Integer ValueOf(int value) => new Integer(value);
		public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals(object obj) => obj is Integer other && other._value == _value;
		public override int GetHashCode() => _value;
	}

	public sealed class Long : Number
	{
		private readonly long _value;
		public Long(long value) { _value = value; }
		public override double DoubleValue() => _value;
		public override long LongValue() => _value;
		public static Long ValueOf(long value) => new Long(value);
		public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals(object obj) => obj is Long other && other._value == _value;
		public override int GetHashCode() => _value.GetHashCode();
	}

	public sealed class Float : Number
	{
		private readonly float _value;
		public Float(float value) { _value = value; }
		public override double DoubleValue() => _value;
		public override float FloatValue() => _value;
		public static Float ValueOf(float value) => new Float(value);
		public override bool Equals(object obj) => obj is Float other && other._value.Equals(_value);
		public override int GetHashCode() => _value.GetHashCode();
	}

	public sealed class Double : Number
	{
		private readonly double _value;
		public Double(double value) { _value = value; }
		public override double DoubleValue() => _value;
		public static Double ValueOf(double value) => new Double(value);
		public override bool Equals(object obj) => obj is Double other && other._value.Equals(_value);
		public override int GetHashCode() => _value.GetHashCode();
	}

	public sealed class Boolean : Object
	{
		private readonly bool _value;
		public Boolean(bool value) { _value = value; }
		public bool BooleanValue() => _value;
		public static Boolean ValueOf(bool value) => new Boolean(value);
		public override string ToString() => _value ? "true" : "false";
		public override bool Equals(object obj) => obj is Boolean other && other._value == _value;
		public override int GetHashCode() => _value.GetHashCode();
	}

	/// <summary>A Java throwable; a .NET exception so that it can be thrown and caught.</summary>
	[Register("java/lang/Throwable")]
	public class Throwable : System.Exception, IJavaObject, IJavaPeerable
	{
		private readonly Object _peer = new Object();

		public Throwable() { }
		public Throwable(string message) : base(message) { }
		public Throwable(string message, System.Exception cause) : base(message, cause) { }
		public Throwable(IntPtr handle, JniHandleOwnership transfer) { }

		public IntPtr Handle => _peer.Handle;
		public JniObjectReference PeerReference => _peer.PeerReference;
		public Class Class => Class.FromType(GetType());
		public virtual string LocalizedMessage => Message;
		public Throwable Cause => InnerException as Throwable;

		public static Throwable FromException(System.Exception e) => e as Throwable ?? new Throwable(e.ToString(), e);

		public void Dispose() => _peer.Dispose();
	}

	public class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
		public Exception(string message, System.Exception cause) : base(message, cause) { }
		public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException() { }
		public RuntimeException(string message) : base(message) { }
		public RuntimeException(string message, System.Exception cause) : base(message, cause) { }
		public RuntimeException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException() { }
		public IllegalStateException(string message) : base(message) { }
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException() { }
		public IllegalArgumentException(string message) : base(message) { }
	}

	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException() { }
		public IndexOutOfBoundsException(string message) : base(message) { }
	}

	public class SecurityException : RuntimeException
	{
		public SecurityException() { }
		public SecurityException(string message) : base(message) { }
	}

	public class Error : Throwable
	{
		public Error() { }
		public Error(string message) : base(message) { }
	}

	public class NoSuchMethodError : Error
	{
		public NoSuchMethodError() { }
		public NoSuchMethodError(string message) : base(message) { }
	}

	public static class Math
	{
		/// <summary>
		/// In .NET, Abs of int.MinValue (and of long.MinValue below) throws OverflowException,
		/// while Java's Math.abs returns the minimum value unchanged.
		/// </summary>
		public static int Abs(int value) => System.Math.Abs(value);
		public static long Abs(long value) => System.Math.Abs(value);
		public static float Abs(float value) => System.Math.Abs(value);
		public static double Abs(double value) => System.Math.Abs(value);
		public static int Round(float value) => (int)System.Math.Floor(value + 0.5f);
		public static long Round(double value) => (long)System.Math.Floor(value + 0.5d);
		public static int Max(int a, int b) => System.Math.Max(a, b);
		public static int Min(int a, int b) => System.Math.Min(a, b);
		public static float Max(float a, float b) => System.Math.Max(a, b);
		public static float Min(float a, float b) => System.Math.Min(a, b);
	}

	public class Thread : Object
	{
		public static void Sleep(long millis) => System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis));
	}

	/// <summary>
	/// A Java class: found by its .NET type, or by its Java name through the [Register] names of the loaded types.
	/// </summary>
	public sealed class Class : Object
	{
		private Class(System.Type type) { Type = type; }

		public System.Type Type { get; }

		public string Name => RegisterAttribute.JavaName(Type);
		public string SimpleName => Type.Name;

		public static Class FromType(System.Type type) => new Class(type);

		public static Class ForName(string className)
		{
			var type = RegisterAttribute.FindType(className);
			if (type == null) throw new ClassNotFoundException(className);
			return new Class(type);
		}

		/// <summary>
		/// Java's getMethod matches public methods by exact name and exact parameter classes. This
		/// finds any method, non-public ones included, whose name matches ignoring case and whose
		/// parameters are assignable to or from the given classes, and takes the first in
		/// reflection order.
		/// </summary>
		public Java.Lang.Reflect.Method GetMethod(string name, params Class[] parameterTypes)
		{
			var method = Type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
				.Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))
				.Where(m => m.GetParameters().Length == parameterTypes.Length)
				.FirstOrDefault(m => m.GetParameters().Select(p => p.ParameterType)
					.Zip(parameterTypes, (p, c) => p.IsAssignableFrom(c.Type) || c.Type.IsAssignableFrom(p)).All(x => x));
			if (method == null) throw new NoSuchMethodException(name);
			return new Java.Lang.Reflect.Method(method);
		}

		public bool IsInstance(Object obj) => obj != null && Type.IsInstanceOfType(obj);

		public override bool Equals(object obj) => obj is Class other && other.Type == Type;
		public override int GetHashCode() => Type.GetHashCode();
		public override string ToString() => "class " + Name;
	}

	public class ClassNotFoundException : Exception
	{
		public ClassNotFoundException(string message) : base(message) { }
	}

	public class NoSuchMethodException : Exception
	{
		public NoSuchMethodException(string message) : base(message) { }
	}
}

namespace Java.Lang.Reflect
{
	public sealed class Method : Java.Lang.Object
	{
		private readonly MethodInfo _method;

		internal Method(MethodInfo method) { _method = method; }

		public string Name => _method.Name;

		/// <summary>
		/// A result that is not a Java object, such as a boxed int 5, comes back as the Java string
		/// "5" rather than an Integer. An exception from the method arrives as .NET's
		/// TargetInvocationException, not InvocationTargetException.
		/// </summary>
		public Java.Lang.Object Invoke(Java.Lang.Object receiver, params Java.Lang.Object[] args)
		{
			var result = _method.Invoke(_method.IsStatic ? null : receiver, args.Cast<object>().ToArray());
			return result as Java.Lang.Object ?? (result == null ? null : new Java.Lang.String(result.ToString()));
		}
	}
}
