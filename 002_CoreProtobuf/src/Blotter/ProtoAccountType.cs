namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// How the positions of the account a blotter item is about net against each other, as the
    /// account server's blotter messages carry it.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoAccountType
    {
        Hedged = 0,
        Netted = 1,
        SpreadBetting = 2,
    }
}
