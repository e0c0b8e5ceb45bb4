/*
 * Carries an exception as event data. The exception is fixed at construction and cannot be changed
 * afterwards.
 */
using System;

namespace Mobile.AlgoModel.Threading
{
	public sealed class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; }
	}
}
