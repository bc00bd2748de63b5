/*
 * Holds declarations only, with no code here that reads or fills them: the raw bytes of a whole
 * file, and for each record its own bytes plus the date, sender and message text it exposes
 * through read-only properties. The record's constants give a fixed part length and offsets and
 * sizes within a record.
 */
using System;

using IM_Analyzer.Analyzers;

internal sealed class HelloFile
{
    #region Constants

    private const int skipBytes = 9;
    #endregion

    #region Fields

    private byte[] contents;
    #endregion

    #region Properties

    #endregion

    #region Constructors

    #endregion

    #region Subclasses + Subclass Instances

    internal sealed class HelloFileRecord
    {
        #region Constants
        private const int fixedPartLength = 32;
        private const int messageLengthOffset = 24;
        private const int lengthSize = 4;
        private const int dateOffset = 0;
        private const int dateSize = 8;
        private const int readSendOffset = 16;

        #endregion
        #region Fields
        private readonly byte[] recordContents;
        private int messageLength;
        private DateTime dateTime;
        private WhoWhatSent whoSent;
        private string message;

        #endregion
        #region Properties
        public int RecordLength { get; }
        public DateTime DateTime { get; }
        public WhoWhatSent WhoSent { get; }
        public string Message { get; }
        #endregion
    }
    #endregion
}
