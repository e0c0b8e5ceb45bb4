/*
 * A single asynchronous operation, named for showing a dialog and sending troubleshooting data on
 * OK.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

public interface ITroubleshootingSenderService
{
    Task ShowDialogAndSendTroubleshootingInformationOnOK();
}
