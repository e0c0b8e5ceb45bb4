/*
 * Reports the balance line as always visible; this class declares IsVisibleChanged but never
 * raises it.
 */
using Core.Container;
using System;

namespace Mobile.ViewModels.Controls.BalanceLine
{
	[Export(InstanceKind.SingleInstance, typeof(IBalanceLineVisibilityService))]
	public class BalanceLineVisibilityService : IBalanceLineVisibilityService
	{
		public bool IsVisible => true;

		public event Action IsVisibleChanged;
	}
}
