/*
 * Defines an exception built through Create, which picks one of three private constructors
 * according to which arguments are null.
 */
using System;
using System.Runtime.Serialization;

namespace Mobile.AlgoModel.Exceptions
{
	[Serializable]
	public class AlgoActivationException : Exception
	{
		private AlgoActivationException() { }

		/// <summary>
		/// Rebuilds the instance from the Message and InnerException entries written by base
		/// Exception serialization.
		/// </summary>
		protected AlgoActivationException(SerializationInfo info, StreamingContext context) :
			base(info.GetString("Message"), info.GetValue("InnerException", typeof(Exception)) as Exception) { }

		private AlgoActivationException(string message) : base(message) { }

		private AlgoActivationException(string message, Exception innerException) : base(message, innerException) { }

		public static AlgoActivationException Create(string message, Exception innerException)
		{
			// A null message discards any innerException.
			if (message == null)
				return new AlgoActivationException();

			if (innerException == null)
				return new AlgoActivationException(message);

			return new AlgoActivationException(message, innerException);
		}
	}
}
