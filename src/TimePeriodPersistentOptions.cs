/*
 * Saved time period choice as an int, with From and To dates.
 */
using System;

public sealed class TimePeriodPersistentOptions
{
	public int TimePeriod;
	public DateTime From;
	public DateTime To;
}
