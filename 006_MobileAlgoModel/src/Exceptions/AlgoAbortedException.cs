/*
 * Defines an exception that callers obtain only through the static Create factory, since its other
 * constructors are private; the protected constructor rebuilds it from serialization data.
 */
using System;
using System.Runtime.Serialization;

namespace Mobile.AlgoModel.Exceptions
{
	[Serializable]
	public class AlgoAbortedException : Exception
	{
		private AlgoAbortedException() { }

		protected AlgoAbortedException(SerializationInfo info, StreamingContext context) :
			base(info.GetString("Message"), info.GetValue("InnerException", typeof(Exception)) as Exception) { }

		private AlgoAbortedException(string message) : base(message) { }

		private AlgoAbortedException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// A null message gives the default-message exception and ignores innerException even when
		/// one is passed.
		/// </summary>
		public static AlgoAbortedException Create(string message, Exception innerException)
		{
			if (message == null)
				return new AlgoAbortedException();

			if (innerException == null)
				return new AlgoAbortedException(message);

			return new AlgoAbortedException(message, innerException);
		}
	}
}
