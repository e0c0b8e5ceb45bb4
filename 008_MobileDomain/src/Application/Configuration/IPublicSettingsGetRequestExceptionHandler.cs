/*
 * Handler that receives exceptions from a public-settings get request.
 */
using System;

namespace Mobile.Domain.Application.Configuration
{
  public interface IPublicSettingsGetRequestExceptionHandler
  {
    void Handle(Exception exception);
  }
}
