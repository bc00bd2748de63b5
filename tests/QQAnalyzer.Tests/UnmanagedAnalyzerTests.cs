using System;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    /// <summary>
    /// The analyzers that read history through libUnmanaged, in its plain format.
    /// </summary>
    public class UnmanagedAnalyzerTests
    {
        private const string Contacts = "C\t111\tAlice\tSmith\talice\nC\t222\tBob\tBrown\tbob\n";
        private const string AliceMessages = "M\t111\t0\t1262304000\t0\t1\tHi there\nM\t111\t1\t1262304060\t0\t1\tHello \u00e9\U0001F600\n";
        private const string BobMessages = "M\t222\t0\t1262390400\t1\t1\tLunch?\n";

        private static History Extract(MessengerType messenger, string uin)
        {
            global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(messenger);
            Profile profile = analyzer.GetInstalledProfiles().Single();
            Assert.Equal(uin, profile.Uin);
            return analyzer.GetHistory(profile);
        }

        private static void AssertHistory(History history, string alice, string bob)
        {
            Contact contact = history.GetContactByUin(alice);
            Assert.Equal(new[] { "Hi there", "Hello \u00e9\U0001F600" }, contact.Messages.Select(m => m.Text));
            Assert.Equal(new[] { false, true }, contact.Messages.Select(m => m.Sent));
            Assert.Equal(new DateTime(2010, 1, 1, 0, 1, 0, DateTimeKind.Utc), contact.Messages[1].DateTime.ToUniversalTime());
            Assert.Equal("Lunch?", history.GetContactByUin(bob).Messages.Single().Text);
        }

        [Fact]
        public void OldIcqExtractsContactsAndMessagesOfDatFile()
        {
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Mirabilis\ICQ\DefaultPrefs"))
            {
                key.SetValue("Files Dir", folder.Path);
                folder.Write("NewDB/123456.dat", Contacts + AliceMessages + BobMessages + new string('#', 2001));
                folder.Write("NewDB/tmp.dat", new string('#', 2001));
                folder.Write("NewDB/654321.dat", Contacts);
                try
                {
                    History history = Extract(MessengerType.IcqOld, "123456");

                    AssertHistory(history, "111", "222");
                    Assert.Equal(3, history.AllMessagesCount);
                    Assert.True(history.GetContactByUin("222").Messages.Single().Deleted);
                    Assert.Equal("Smith", history.GetContactByUin("111").LastName);
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(@"Software\Mirabilis\ICQ\DefaultPrefs");
                }
            }
        }

        [Fact]
        public void Icq2003bExtractsUsersAndMessagesFiles()
        {
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Mirabilis\ICQ"))
            {
                key.SetValue("ICQPath", folder.Path);
                folder.Write("2003b/123456/Users.fpt", Contacts);
                folder.Write("2003b/123456/Messages.fpt", AliceMessages + BobMessages + "M\t333\t0\t1262390400\t0\t1\tWho am I?\n");
                try
                {
                    History history = Extract(MessengerType.Icq2003b, "123456");

                    AssertHistory(history, "111", "222");
                    Assert.Equal(Contact.NotInListDisplayName, history.GetContactByUin("333").NickName);
                }
                finally
                {
                    key.DeleteValue("ICQPath");
                }
            }
        }

        [Fact]
        public void AndRqExtractsContactListAndHistoryOfUninstallKeyFolder()
        {
            const string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\&RQ";
            string directory = Environment.CurrentDirectory;
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                // Of "C:\X\uninst.exe" the analyzer takes the folder "C:\X" from the current folder
                // (Mono has no drive C:) and the uninstaller "\X\uninst.exe" from the root.
                Environment.CurrentDirectory = folder.Path;
                key.SetValue("UninstallString", "C:" + folder.Path.Replace('/', '\\') + @"\uninst.exe");
                key.SetValue("VersionMinor", 1);
                key.SetValue("VersionRevision", 2);
                folder.Write("uninst.exe", string.Empty);
                string history = "C:" + folder.Path + "/history/";
                folder.Write(history + "contact.list.txt", Contacts);
                folder.Write(history + "db", string.Empty);
                folder.Write(history + "V6_12/1/id/123456/history/4.msg", AliceMessages + BobMessages);
                folder.Write(history + "V6_12/1/id/654321/history/4.msg", "M\t222\t1\t1262390400\t0\t1\tOther profile\n");
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.AndRq);
                    var histories = analyzer.GetInstalledProfiles().ToDictionary(p => p.Uin, analyzer.GetHistory);

                    AssertHistory(histories["123456"], "111", "222");
                    Assert.Equal("Other profile", histories["654321"].GetContactByUin("222").Messages.Single().Text);
                    Assert.Empty(histories["654321"].GetContactByUin("111").Messages);
                }
                finally
                {
                    Environment.CurrentDirectory = directory;
                    Registry.LocalMachine.DeleteSubKeyTree(keyName);
                }
            }
        }

        [Fact]
        public void YahooExtractsMessageFilesOfEachContactFolder()
        {
            using (TestFolder folder = new TestFolder())
            {
                string messages = "VirtualStore/Program Files/Yahoo!/Messenger/Profiles/me/Archive/Messages/";
                folder.Write(messages + "alice/20100101-me.dat", AliceMessages);
                folder.Write(messages + "bob/20100102-me.dat", BobMessages);
                string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder.Path);
                try
                {
                    AssertHistory(Extract(MessengerType.Yahoo, "me"), "alice", "bob");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
                }
            }
        }
    }
}
