namespace Mobile.Connection.Connection.Services
{
    public interface IBufferPoolService
    {
        /// <summary>
        /// A buffer of exactly length valid bytes, backed by an array of at least that size.
        /// </summary>
        IBuffer Rent(int length);
    }
}
