/*
 * Pairs a batch of autochartists with the time it was received and reports it expired once five or
 * more minutes have passed; for example, a batch received at 10:00 is expired from 10:05 on.
 */
using System;
using Mobile.Domain.Autochartist;

namespace Mobile.Infrastructure.Autochartist;

public class AutochartistCacheItem
{
	public const int CacheLifetimeInMinutes = 5;

	public AutochartistCacheItem(DateTime dateOfReceiving, IAutochartist[] autochartists)
	{
		DateOfReceiving = dateOfReceiving;
		Autochartists = autochartists;
	}

	private DateTime DateOfReceiving { get; }

	public IAutochartist[] Autochartists { get; }

	public bool IsExpired(DateTime currentDateTime)
	{
		return (currentDateTime - DateOfReceiving).TotalMinutes >= CacheLifetimeInMinutes;
	}
}
