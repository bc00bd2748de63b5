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

			public Bookmark(Guid contactGuid, Guid messageGuid)
			{
				this.ContactGuid = contactGuid;
				this.MessageGuid = messageGuid;
			}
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
				if (BookmarkManager.instance == null)
				{
					BookmarkManager.instance = new BookmarkManager();
				}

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

		#region Methods...
		/// <summary>
		/// Bookmarks a message of a contact; it becomes the current bookmark.
		/// </summary>
		public void AddBookmark(Guid contactGuid, Guid messageGuid)
		{
			int index = this.bookmarks.FindIndex(bookmark => bookmark.MessageGuid == messageGuid);

			if (index < 0)
			{
				this.bookmarks.Add(new Bookmark(contactGuid, messageGuid));
				index = this.bookmarks.Count - 1;
			}

			this.currentBookmark = index;
		}

		/// <summary>
		/// Moves to the next bookmark (after the last, the first) and gives its contact and message.
		/// </summary>
		public bool NextBookmark(out Guid contactGuid, out Guid messageGuid)
		{
			return this.MoveTo(this.currentBookmark + 1, out contactGuid, out messageGuid);
		}

		/// <summary>
		/// Moves to the previous bookmark (before the first, the last) and gives its contact and message.
		/// </summary>
		public bool PreviousBookmark(out Guid contactGuid, out Guid messageGuid)
		{
			return this.MoveTo(this.currentBookmark - 1, out contactGuid, out messageGuid);
		}

		private bool MoveTo(int index, out Guid contactGuid, out Guid messageGuid)
		{
			contactGuid = messageGuid = Guid.Empty;

			if (this.bookmarks.Count == 0)
			{
				return false;
			}

			this.currentBookmark = (index + this.bookmarks.Count) % this.bookmarks.Count;
			contactGuid = this.bookmarks[this.currentBookmark].ContactGuid;
			messageGuid = this.bookmarks[this.currentBookmark].MessageGuid;

			return true;
		}
		#endregion
		#endregion
	}
}
