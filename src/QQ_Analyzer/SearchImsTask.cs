/*
 * Background task named "ims searching". It runs a list of ImAnalyzer instances over folders for
 * one search guid, keeping the total folder count and the current position.
 */
using System;
using System.Collections.Generic;
using QQAnalyzer;

namespace QQ_Analyzer
{
    internal sealed class SearchImsTask : BaseTask
    {
        private SearchImsOptions searchImsOptions;
        private Guid searchGuid;
        
        private int totalFolders;
        private List<ImAnalyzer> analyzerList;
        private int currentFolder;

        public override string TaskName
        {
            get
            {
                return "ims searching";
            }
        }
    }
}
