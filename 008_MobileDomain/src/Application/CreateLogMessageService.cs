/*
 * Formats a diagnostic message for a failed deserialization from the raw payload, its kind and the
 * intended target type.
 */
using System.Linq;
using Core.Tools.Extensions;

namespace Mobile.Domain.Application
{
	public static class CreateLogMessageService
	{
		public static string CreateDeserializeErrorMessage(byte[] data, object kind, System.Type targetType)
		{
			return $"Deserialization failed: Length: {data?.Length.ToStringOrNullValue()} " +
			       $"Kind: {kind.ToStringOrNullValue()} " +
			       $"Target: {targetType?.Name.ToStringOrNullValue()}\n" +
			       $"Data: {data?.Take(200).JoinToString(",").ToStringOrNullValue()}\n";
		}
	}
}
