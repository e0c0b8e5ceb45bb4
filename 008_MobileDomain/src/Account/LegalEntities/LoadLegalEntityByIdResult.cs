using Mobile.Domain.Promises;

namespace Mobile.Domain.Account.LegalEntities;

/// <summary>
/// Result of loading one legal entity: the entity when found.
/// </summary>
public class LoadLegalEntityByIdResult : PromiseResult
{
  public LoadLegalEntityByIdResult(ILegalEntity legalEntity)
    : base(legalEntity != null)
  {
    LegalEntity = legalEntity;
  }

  public ILegalEntity LegalEntity { get; }

  public static LoadLegalEntityByIdResult Failed { get; } = new LoadLegalEntityByIdResult(null);
}
