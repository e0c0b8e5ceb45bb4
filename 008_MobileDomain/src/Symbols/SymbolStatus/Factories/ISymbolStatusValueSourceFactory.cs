using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.SymbolStatus.Factories
{
    /// <summary>
    /// Фабрика Статусов - получения ValueSource у конкретного инструмента.
    /// Статус - это некая текущая доступность действий по инструменту.
    /// </summary>
    public interface ISymbolStatusValueSourceFactory
    {
        IValueSourcePerDependency<ISymbolStatus> CreateValueSource(ISymbol symbolModel);

        /// <summary>
        /// Use this when no symbol exists, since its status never changes.
        /// </summary>
        IValueSourcePerDependency<ISymbolStatus> CreateAbsentConstantValueSource();
    }
}
