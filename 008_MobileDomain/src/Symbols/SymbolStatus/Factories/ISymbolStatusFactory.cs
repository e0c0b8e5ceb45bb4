namespace Mobile.Domain.Symbols.SymbolStatus.Factories
{
    /// <summary>
    /// Фабрика Статусов которая создает статус для любых входных параметров
    /// </summary>
    public interface ISymbolStatusFactory
    {
        /// <summary>
        /// Works from the params alone, with no symbol lookup.
        /// </summary>
        ISymbolStatus Create(ISymbolStatusParams symbolStatusParams);
    }
}
