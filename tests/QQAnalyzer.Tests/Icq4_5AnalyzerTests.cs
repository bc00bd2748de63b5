using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class Icq4_5AnalyzerTests
    {
        private const string Event = "<event><type>MSG</type><incoming>{0}</incoming><time>{1}</time><text>{2}</text></event>";

        [Fact]
        public void ReadsContactsHistoryAndUnreadMessagesOfProfile()
        {
            const string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ICQLite.exe";
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                key.SetValue("Path", folder.Path);
                folder.Write("ICQLite/HistoryDB/1001/1001.fb", "2002=Alice\n3003=Bob\n4004=Carol\n");
                folder.Write("ICQLite/HistoryDB/1001/2002.xml", "<root><version>1</version>"
                    + string.Format(Event, "yes", 1262304000, "Hi") + string.Format(Event, "no", 1262304060, "Hello Alice") + "</root>");
                folder.Write("ICQLite/HistoryDB/1001/UnreadMsg/3003.xml", "<root>" + string.Format(Event, "yes", 1262390400, "Call me") + "</root>");
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Icq4_5);
                    Assert.Equal("1001", analyzer.SearchProfiles(folder.Path).Single().Profile.Uin);

                    History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());

                    Contact alice = history.GetContactByUin("2002");
                    Assert.Equal("Alice", alice.NickName);
                    Assert.Equal(new[] { "Hi", "Hello Alice" }, alice.Messages.Select(m => m.Text));
                    Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                    Assert.Equal(new System.DateTime(2010, 1, 1, 0, 1, 0), alice.Messages[1].DateTime.ToUniversalTime());
                    Assert.Equal("Call me", history.GetContactByUin("3003").Messages.Single().Text);
                    Assert.Empty(history.GetContactByUin("4004").Messages);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(keyName);
                }
            }
        }
    }
}
