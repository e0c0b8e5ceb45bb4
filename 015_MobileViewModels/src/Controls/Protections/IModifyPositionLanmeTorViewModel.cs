/*
 * Position modification view model for the LanmeTor protection, adding nothing to the base.
 */
using System;

namespace Mobile.ViewModels.Controls.Protections;

public interface IModifyPositionLanmeTorViewModel : IModifyPositionProtectionViewModel
{
}
