/*
 * Declares an empty class with no members, fields or behaviour.
 */
namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.Promises.StateMachine;

public class AnyAuthResponseToConsiderOperationSuccessful
{
}
