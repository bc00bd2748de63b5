/*
 * Background task named "messages searching". For one session it searches the messages of a list
 * of key abstractions with a word list, a word regex or a custom regex. It keeps the total message
 * count and the current position.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QQAnalyzer;

namespace QQ_Analyzer
{
    internal sealed class SearchTask : BaseTask
    {
        private List<KeyAbstraction> keyAbstractionList;
        private SearchOptions options;

        private List<string> searchWords;
        private Regex wordsSearch;
        private Regex customSearch;

        private Guid searchSessionGuid;

        private int totalMessages;
        private int currentMessage;

        public override string TaskName
        {
            get
            {
                return "messages searching";
            }
        }
    }
}
