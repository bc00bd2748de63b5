/// <summary>
/// Six message orderings: by direction, by time or by text.
/// </summary>
internal enum MessageSortType
{
	ReceivedFirst,
	SentFirst,
	ByTimeAsc,
	ByTimeDesc,
	ByTextAsc,
	ByTextDesc
}
