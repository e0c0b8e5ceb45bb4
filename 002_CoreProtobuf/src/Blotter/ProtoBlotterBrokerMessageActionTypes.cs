namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// What a broker message offers the user when tapped: read it as news, see the symbols it is
    /// about, or open a new order for its symbol.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoBlotterBrokerMessageActionTypes
    {
        OpenNews = 1,
        OpenAffectedSymbols = 2,
        CreateNewOrder = 3,
    }
}
