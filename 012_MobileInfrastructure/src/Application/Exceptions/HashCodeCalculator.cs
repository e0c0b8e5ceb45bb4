/*
 * Turns an exception into a 64-bit SpookyHash V2 fingerprint written as a hex string, so that
 * exceptions with the same type name, reason and cleaned stack trace get the same code.
 * CalculateHashCode joins the innermost exception's type name, the reason extracted from the whole
 * exception and the cleaned stack trace into one string. CalculateHash then encodes that string as
 * UTF-8 and hashes it.
 */
using System;
using System.Data.HashFunction.SpookyHash;
using System.Linq;
using System.Text;
using Core.Container;
using Core.Tools.Application.Exceptions;
using Mobile.ViewModels.Instrumentation.Exceptions;

namespace Mobile.Infrastructure.Application.Exceptions
{
	/// <inheritdoc cref="IHashCodeCalculator" />
	[Export(typeof(IHashCodeCalculator))]
	public class HashCodeCalculator : IHashCodeCalculator
	{	private const int HashSizeInBits = 64;

		/// <summary>
		/// One hasher per instance, configured for 64-bit output, so each hash is 8 bytes, shown as
		/// 16 hex characters.
		/// </summary>
		private readonly ISpookyHashV2 _spookyHashGenerator = SpookyHashV2Factory.Instance.Create(new SpookyHashConfig { HashSizeInBits = HashSizeInBits });

		private readonly IExceptionReasonExtractor _exceptionReasonExtractor;
		private readonly IStackTraceCleaner _stackTraceCleaner;

		/// <summary>
		///     Constructor
		/// </summary>
		/// <param name="stackTraceCleaner"></param>
		/// <param name="exceptionReasonExtractor"></param>
		public HashCodeCalculator(IStackTraceCleaner stackTraceCleaner, IExceptionReasonExtractor exceptionReasonExtractor) {
			_stackTraceCleaner = stackTraceCleaner;
			_exceptionReasonExtractor = exceptionReasonExtractor;
		}

		/// <inheritdoc />
		public string CalculateHashCode(Exception exception) {
			var innerMostException = exception.GetBaseException();

			// Only the short type name goes into the hash, so types with the same name in
			// different namespaces contribute the same text.
			var exceptionType = innerMostException.GetType().Name;

			// if it just came from deserialization then stack trace isn't available because base exception was deserialized and not thrown, we need to get the OG one
			var stackTrace = innerMostException.StackTrace ?? exception.StackTrace;
			var cleanStackTrace = _stackTraceCleaner.ClearAndCut(stackTrace);

			var customReasonFromEntireException = _exceptionReasonExtractor.GetReason(exception);

			// The three parts are joined with no separator before hashing.
			var stringToBuildHashCodeOn = exceptionType + customReasonFromEntireException + cleanStackTrace;

			return CalculateHash(stringToBuildHashCodeOn);
		}

		private string CalculateHash(string customString) {
			var inputBytes = Encoding.UTF8.GetBytes(customString);

			var hashBytes = _spookyHashGenerator.ComputeHash(inputBytes);

			var hashString = hashBytes.AsHexString();

			return hashString;
		}
	}
}
