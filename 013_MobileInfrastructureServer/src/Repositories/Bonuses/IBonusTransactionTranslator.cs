using Mobile.Domain.Bonuses;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Repositories.Bonuses;

/// <summary>
/// Представляет конвертор, осуществляющий конвертацию между прото-объектом и бонусной транзакцией.
/// </summary>
public interface IBonusTransactionTranslator
{
    ///  <returns>Бонусная транзакция</returns>
    IBonusTransaction ToDomain(ProtoBonusDepositWithdraw protoObject);
}
