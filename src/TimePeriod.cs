/// <summary>
/// Preset history ranges, or dates chosen by the user.
/// </summary>
public enum TimePeriod
{
	AllHistory,
	LastYear,
	LastMonth,
	LastWeek,
	LastDay,
	SelectedDates
}
