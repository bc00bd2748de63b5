using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class TrillianAnalyzerTests
    {
        private const string Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Trillian";
        private const string Line = "<message type=\"{0}_privateMessage\" time=\"{1}\" from=\"{2}\" text=\"{3}\"/>\n";

        [Fact]
        public void ExtractsQueryLogsOfInstalledProtocolProfile()
        {
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue("UninstallString", folder.Path + "/Trillian/uninstall.exe");
                folder.Write("Trillian/Users/0a1b2c/icq.ini", "[profile]\nname=123456\n");
                folder.Write("Trillian/Users/0a1b2c/Buddies.xml", "<buddies><section><group><buddy name=\"111\">Alice</buddy></group></section></buddies>");
                folder.Write("Trillian/Users/0a1b2c/logs/ICQ/Query/111.xml", "<session type=\"start\" time=\"1262340000\"/>\n"
                    + string.Format(Line, "incoming", 1262340000, 111, "Hi &amp; hello") + string.Format(Line, "outgoing", 1262340060, 123456, "Hello"));
                folder.Write("Trillian/Users/0a1b2c/logs/ICQ/Query/222.xml", string.Format(Line, "incoming", 1262426400, 222, "Lunch?"));
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Trillian);
                    Profile profile = analyzer.GetInstalledProfiles().Single();

                    History history = analyzer.GetHistory(profile);

                    Assert.Equal("123456", profile.Uin);
                    Contact alice = history.GetContactByUin("111");
                    Assert.Equal("Alice", alice.NickName);
                    Assert.Equal(new[] { "Hi & hello", "Hello" }, alice.Messages.Select(m => m.Text));
                    Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                    Assert.Equal(new System.DateTime(2010, 1, 1, 10, 1, 0, System.DateTimeKind.Utc), alice.Messages[1].DateTime.ToUniversalTime());
                    Assert.Equal("Lunch?", history.GetContactByUin("222").Messages.Single().Text);
                    Assert.Equal("123456", analyzer.SearchProfiles(folder.Path).Single().Profile.Uin);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(Key);
                }
            }
        }
    }
}
