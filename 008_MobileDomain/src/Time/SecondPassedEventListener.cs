/*
 * Adapts a delegate to ISecondPassedEventListener: each OnSecondPassed call runs the constructor's
 * action synchronously.
 */
namespace Mobile.Domain.Time;

using Core.Tools.Time.Ticks;
using System;

public class SecondPassedEventListener : ISecondPassedEventListener
{
	private readonly Action _onSecondPassedAction;

	public SecondPassedEventListener(Action onSecondPassedAction)
	{
		_onSecondPassedAction = onSecondPassedAction;
	}

	public void OnSecondPassed()
	{
		_onSecondPassedAction();
	}
}
