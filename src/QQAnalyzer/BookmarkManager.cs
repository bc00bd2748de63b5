using System;
using System.Collections.Generic;

namespace QQAnalyzer
{
	internal sealed class BookmarkManager
	{
		#region Inner classes...
		private class Bookmark
		{
			public readonly Guid MessageGuid;
			public readonly Guid ContactGuid;
		}
		#endregion

		#region Statics...
		private static BookmarkManager instance = null;
		#endregion

		#region Privates...
		private List<Bookmark> bookmarks = new List<Bookmark>();
		private int currentBookmark = 0;
		#endregion

		#region Publics...
		#region Static Methods...

		#region BookmarkManager Instance
		public static BookmarkManager Instance
		{
			get
			{
				return BookmarkManager.instance;
			} 
		}
		#endregion
		#endregion

		#region Properties...
		public int BookmarksCount
		{
			get { return this.bookmarks.Count; }
		}
		#endregion
		#endregion
	}
}
