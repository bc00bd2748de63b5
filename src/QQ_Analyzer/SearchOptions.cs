/*
 * What a message search looks for, by SearchType: one word, a file of search words (words parted
 * by white space, read when the search runs) or a regular expression.
 */
namespace QQ_Analyzer
{
	internal sealed class SearchOptions
	{
		#region Fields...
		public readonly SearchType SearchType;

		/// <summary>
		/// The word, the path of the words file or the regular expression, by SearchType.
		/// </summary>
		public readonly string SearchString;
		#endregion

		#region Ctor & Dtor...
		public SearchOptions(SearchType searchType, string searchString)
		{
			this.SearchType = searchType;
			this.SearchString = searchString;
		}
		#endregion
	}
}
