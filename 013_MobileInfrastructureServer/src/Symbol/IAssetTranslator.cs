using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbol;

/// <summary>
/// Представляет конвертер, осуществляющий конвертацию прото-объекта с информацией об активе
/// в соответствующую модель <see cref="IAsset"/>
/// </summary>
public interface IAssetTranslator
{
	/// <summary>
	/// Выполняет конвертацию прото-объекта в соответствующую модель <see cref="IAsset"/>
	/// </summary>
	/// <param name="protoObject">Прото-объект, информацию о котором требуется сконвертировать</param>
	/// <returns>Модель, соответствующая переданному прото-обджекту</returns>
	IAsset ToDomain(ProtoAsset protoObject);
}
