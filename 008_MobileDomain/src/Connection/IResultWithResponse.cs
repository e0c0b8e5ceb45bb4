/*
 * Holds a success flag and the response as an untyped object.
 */
namespace Mobile.Domain.Connection;

public interface IResultWithResponse
{
	bool Succeed { get; }

	object Response { get; }
}
