/*
 * Shared holder, reached through Instance, for search sessions, the installs found in each
 * session, and the log files of search tasks, all keyed by Guid.
 */
using System;
using System.Collections.Generic;

namespace QQ_Analyzer
{
	internal sealed class SearchManager
	{
		private static SearchManager instance;

        public Dictionary<Guid, SearchSession> SearchSessionList;

		// key:= search session guid
		// value:= ims install found in that search session
		public Dictionary<Guid, List<ImsSearchResult>> FoundIms; 
		
		private Dictionary<Guid, string> searchTaskLogFiles;

		private SearchManager()
		{
			this.SearchSessionList = new Dictionary<Guid, SearchSession>();
			this.FoundIms = new Dictionary<Guid, List<ImsSearchResult>>();
			this.searchTaskLogFiles = new Dictionary<Guid, string>();
		}

		public static SearchManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SearchManager();
				}

				return instance;
			}
		}
	}
}
