using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class SimAnalyzerTests
    {
        private const string Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SIM";

        [Fact]
        public void ExtractsHistoryFileOfInstalledUser()
        {
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue("Uninstall", folder.Path + "/Programs/uninst.exe");
                folder.Write("Programs/sim/history/123456", "111;1262340000;0;Hi\n111;1262340060;1;Hello; Alice\n222;1262426400;0;Lunch?\n");
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Sim);

                    History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single(p => p.Uin == "123456"));

                    Contact contact = history.GetContactByUin("111");
                    Assert.Equal(new[] { "Hi", "Hello; Alice" }, contact.Messages.Select(m => m.Text));
                    Assert.Equal(new[] { false, true }, contact.Messages.Select(m => m.Sent));
                    Assert.Equal(new System.DateTime(2010, 1, 1, 10, 1, 0, System.DateTimeKind.Utc), contact.Messages[1].DateTime.ToUniversalTime());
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
