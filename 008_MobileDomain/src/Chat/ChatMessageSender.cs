/*
 * Names who sent a chat message, with Trader as value 0.
 */
namespace Mobile.Domain.Chat {
	public enum ChatMessageSender {
		Trader,
		Broker
	}
}
