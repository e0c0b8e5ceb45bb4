/*
 * Agreement kinds; Eula is an alias with the same value, 0, as CTraderEula.
 */
namespace Mobile.Domain.AgreementConfirmation
{
  public enum AgreementType
  {
    CTraderEula,
    Eula = CTraderEula,
  }
}
