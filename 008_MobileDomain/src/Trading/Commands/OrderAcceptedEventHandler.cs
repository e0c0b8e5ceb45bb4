/*
 * Callback that receives the accepted command; because the parameter is contravariant, a handler
 * for a broader command type also fits a narrower one.
 */
namespace Mobile.Domain.Trading.Commands;

public delegate void OrderAcceptedEventHandler<in TCommand>(TCommand marketCommand);
