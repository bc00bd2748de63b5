namespace Fennetor.IMAnalyzer.Messengers
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;

    /// <summary>
    /// Analyzer of Virtus history.
    /// </summary>
    internal sealed class VirtusAnalyzer : BaseAnalyzer
    {
        /// <summary>
        /// Name of virtus profiles subdir.
        /// </summary>
        private const string virtus = "virtus";

        /// <summary>
        /// Name of Virtus history database extension.
        /// </summary>
        private const string dbExtension = ".db";

        /// <summary>
        /// Virtus alias in some versions.
        /// </summary>
        private const string ramblerString = "ru.rambler";

        /// <summary>
        /// Data subfolder contained Virtus database.
        /// </summary>
        private const string localStore = "Local Store";

        /// <summary>
        /// History database filename.
        /// </summary>
        private const string history = "communicator_5_history.db";

        /// <summary>
        /// History table common column.
        /// </summary>
        private const string id = "id";

        /// <summary>
        /// History table column.
        /// </summary>
        private const string userId = "userId";

        /// <summary>
        /// History table contact id column.
        /// </summary>
        private const string contactId = "contactId";

        /// <summary>
        /// History table sender full name column.
        /// </summary>
        private const string senderFullName = "senderFullName";

        /// <summary>
        /// History table message column.
        /// </summary>
        private const string message = "message";

        /// <summary>
        /// History table messageForSearch column.
        /// </summary>
        private const string messageForSearch = "messageForSearch";

        /// <summary>
        /// History table messageDate column.
        /// </summary>
        private const string messageDate = "messageDate";

        /// <summary>
        /// History table direction column.
        /// </summary>
        private const string direction = "direction";

        /// <summary>
        /// History table name.
        /// </summary>
        private const string historyTableName = "history";

        /// <summary>
        /// SQLite database connection string.
        /// </summary>
        private const string dbSignature = "Data Source={0};New=False;Version=3";

        /// <summary>
        /// Default Virtus profile name.
        /// </summary>
        private const string defaultProfileName = "virtus1";

        /// <summary>
        /// Parameterized SQL statement to select history.
        /// </summary>
        private readonly string selectMessages;

        /// <summary>
        /// Parameterized Sql statement to select messages count of individual profile.
        /// </summary>
        private readonly string selectMessagesCount;

        /// <summary>
        /// Default profiles locations.
        /// </summary>
        private readonly List<string> searchEmpirics;

        /// <summary>
        /// Known profile dir subdir.
        /// </summary>
        private static readonly string empiricOne;
    }
}
