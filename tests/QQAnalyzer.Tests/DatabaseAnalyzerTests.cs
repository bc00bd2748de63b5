using System.Data.SQLite;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    /// <summary>
    /// Messengers whose history is a SQLite database.
    /// </summary>
    public class DatabaseAnalyzerTests
    {
        private static void MakeDatabase(string path, params string[] statements)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                foreach (string statement in statements)
                {
                    new SQLiteCommand(statement, connection).ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void VirtusFindsUsersOfItsDatabaseAndExtractsTheirContacts()
        {
            using (TestFolder folder = new TestFolder())
            {
                MakeDatabase(Path.Combine(folder.Path, "ru.rambler.virtus.1/Local Store/communicator_5_history.db"),
                    "CREATE TABLE history (id INTEGER, userId TEXT, contactId TEXT, senderFullName TEXT, message TEXT, messageForSearch TEXT, messageDate INTEGER, direction INTEGER)",
                    "INSERT INTO history VALUES (1, 'me', 'alice', 'Alice Smith', 'Hi', 'hi', 1262304000, 0), (2, 'me', 'alice', 'Me', 'Hello', 'hello', 1262304060, 1)",
                    "INSERT INTO history VALUES (3, 'me', 'bob', 'Bob', 'Lunch?', 'lunch?', 1262390400, 0), (4, 'other', 'carol', 'Carol', 'Not mine', '', 1262390400, 0)");
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Virtus);

                History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single(p => p.Uin == "me"));

                Assert.Equal(3, history.AllMessagesCount);
                Contact alice = history.Contacts["alice"];
                Assert.Equal("Alice Smith", alice.NickName);
                Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                Assert.Equal(new System.DateTime(2010, 1, 1, 0, 1, 0, System.DateTimeKind.Utc), alice.Messages[1].DateTime.ToUniversalTime());
                Assert.Equal("Lunch?", history.GetContactByUin("bob").Messages.Single().Text);
            }
        }

        [Fact]
        public void QQFindsProfileInItsFolderAndExtractsEachKindOfMessages()
        {
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Tencent\QQ"))
            {
                key.SetValue("Install", folder.Path);
                MakeDatabase(Path.Combine(folder.Path, "12345/MsgEx.db"),
                    "CREATE TABLE C2C (uin TEXT, time INTEGER, sent INTEGER, text TEXT)",
                    "CREATE TABLE [Group] (uin TEXT, time INTEGER, sent INTEGER, text TEXT)",
                    "INSERT INTO C2C VALUES ('777', 1262304000, 0, 'Ni hao'), ('777', 1262304060, 1, 'Hello'), ('888', 1262304000, 0, 'Hi')",
                    "INSERT INTO [Group] VALUES ('777', 1262304000, 0, 'To all')");
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.QQ);

                    History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single(p => p.Uin == "12345"));

                    Assert.Equal(4, history.AllMessagesCount);
                    Assert.Equal(new[] { false, true }, history.Contacts["C2C_777"].Messages.Select(m => m.Sent));
                    Assert.Equal("To all", history.Contacts["Group_777"].Messages.Single().Text);
                    Assert.Equal("Hi", history.GetContactByUin("888").Messages.Single().Text);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Tencent");
                }
            }
        }

        [Fact]
        public void QipInfiumFindsProfileOfItsInstallFolderAndExtractsEachHistoryFile()
        {
            const string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP Infium_is1";
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstallKey))
            {
                key.SetValue("UninstallString", "\"" + Path.Combine(folder.Path, "QIP Infium/unins000.exe") + "\"");
                string history = Path.Combine(folder.Path, "QIP Infium/Profiles/555/History");
                MakeDatabase(Path.Combine(history, "777.qhf"),
                    "CREATE TABLE history (time INTEGER, sent INTEGER, text TEXT)",
                    "INSERT INTO history VALUES (1262304000, 0, 'Privet'), (1262304060, 1, 'Hello')");
                MakeDatabase(Path.Combine(history, "888.qhf"),
                    "CREATE TABLE history (time INTEGER, sent INTEGER, text TEXT)",
                    "INSERT INTO history VALUES (1262304000, 0, 'Hi')");
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.QipInfium);

                    History result = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single(p => p.Uin == "555"));

                    Assert.Equal(3, result.AllMessagesCount);
                    Assert.Equal(new[] { false, true }, result.GetContactByUin("777").Messages.Select(m => m.Sent));
                    Assert.Equal("Hi", result.GetContactByUin("888").Messages.Single().Text);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(uninstallKey);
                }
            }
        }

        [Fact]
        public void IcqLiteFindsProfileAndExtractsContactsOfParticipantsAndSms()
        {
            using (TestFolder folder = new TestFolder())
            {
                MakeDatabase(Path.Combine(folder.Path, "ICQ Lite/111/messages.qdb"),
                    "CREATE TABLE Messages (id INTEGER, fromUser TEXT, participantsHash TEXT, type INTEGER, subject TEXT, flags INTEGER, time TEXT)",
                    "CREATE TABLE Users (userId TEXT, name TEXT)",
                    "CREATE TABLE Participants (userId TEXT, participantsHash TEXT)",
                    "INSERT INTO Users VALUES ('222', 'Alice')",
                    "INSERT INTO Participants VALUES ('111', 'h1'), ('222', 'h1'), ('111', 'h2'), ('79161234567#ext', 'h2')",
                    "INSERT INTO Messages VALUES (1, '222', 'h1', 1, 'Hi', 0, '2010-01-01 10:00:00'), (2, '111', 'h1', 1, 'Hello', 0, '2010-01-01 10:01:00')",
                    "INSERT INTO Messages VALUES (3, '111', 'h2', 400, 'On my way', 0, '2010-01-02 09:00:00')");
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.IcqLite);

                History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());

                Contact alice = history.GetContactByUin("222");
                Assert.Equal("Alice", alice.NickName);
                Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                Assert.Equal(new System.DateTime(2010, 1, 1, 10, 1, 0), alice.Messages[1].DateTime);
                Assert.Equal("[SMS (79161234567)]: On my way", history.GetContactByUin("79161234567#ext").Messages.Single().Text);
            }
        }
    }
}
