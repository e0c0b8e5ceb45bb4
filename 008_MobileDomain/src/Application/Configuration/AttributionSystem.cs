/*
 * Attribution systems; Branch is the only member, with value 0.
 */
namespace Mobile.Domain.Application.Configuration;

public enum AttributionSystem
{
  Branch = 0
}
