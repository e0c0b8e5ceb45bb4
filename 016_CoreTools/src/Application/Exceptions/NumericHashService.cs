using System.Text;

namespace Core.Tools.Application.Exceptions
{
	/// <summary>
	/// Gives an exception a number that stays the same across runs and builds: it hashes the
	/// exception types and the methods of their stack frames (not line numbers, messages or
	/// addresses), so the same failure at the same place always gets the same number.
	/// </summary>
	public sealed class NumericHashService
	{
		private const ulong FnvOffsetBasis = 14695981039346656037;
		private const ulong FnvPrime = 1099511628211;

		private NumericHashService()
		{
		}

		public static NumericHashService Create() => new();

		/// <summary>
		/// The hash as a decimal number, e.g. "8443021147795532093"; "0" for a null exception.
		/// </summary>
		public string CalculateHashCode(Exception exception)
		{
			if (exception == null)
			{
				return "0";
			}

			var hash = FnvOffsetBasis;
			for (var current = exception; current != null; current = current.InnerException)
			{
				hash = Append(hash, current.GetType().FullName);

				var frames = new global::System.Diagnostics.StackTrace(current, false).GetFrames();
				foreach (var frame in frames)
				{
					var method = frame.GetMethod();
					if (method != null)
					{
						hash = Append(hash, method.DeclaringType?.FullName);
						hash = Append(hash, method.Name);
					}
				}
			}

			return hash.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
		}

		private static ulong Append(ulong hash, string text)
		{
			foreach (var b in Encoding.UTF8.GetBytes(text ?? string.Empty))
			{
				hash ^= b;
				hash *= FnvPrime;
			}

			// A separator keeps "ab"+"c" apart from "a"+"bc".
			hash ^= 0xFF;
			hash *= FnvPrime;
			return hash;
		}
	}
}
