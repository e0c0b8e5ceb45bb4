/*
 * Broker info under a nullable context, so all members are declared non-null: frame use, URLs,
 * broker id, and nested account, deposit and profile info.
 */
#nullable enable

namespace Mobile.Domain.Application.Configuration.Elronex;

public interface IElronexBrokerInfo
{
  bool UseFramesInMobile { get; }

  string ElronexUrl { get; }

  string BrokerId { get; }

  IMyElronexInfo MyElronexInfo { get; }

  IOpenAccountInfo OpenDemoAccountInfo { get; }

  IOpenAccountInfo OpenLiveAccountInfo { get; }

  IDepositInfo DepositInfo { get; }

  ProfileInfo ProfileInfo { get; }

  string AnalysisUrl { get; }

  string UserActivityPingUrl { get; }

  string RequestClientId { get; }
}
