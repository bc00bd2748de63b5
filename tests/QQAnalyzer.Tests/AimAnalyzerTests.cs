using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class AimAnalyzerTests
    {
        [Fact]
        public void FindsInstalledProfileAndExtractsItsContacts()
        {
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\America Online\AIM6\Users\aimtestlogin"))
            {
                key.SetValue("logfilepath", folder.Path);
                folder.Write("aimtestlogin/alice.txt", "17;1262304000;x;alice;Hi Bob\n17;1262304060;x;alice;How are you?\n");
                folder.Write("aimtestlogin/carol.txt", "23;1262390400;x;carol;Meeting at noon\n");
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Aim);
                    Profile profile = analyzer.GetInstalledProfiles().Single(p => p.Uin == "aimtestlogin");

                    History history = analyzer.GetHistory(profile);

                    Assert.Equal(3, history.AllMessagesCount);
                    Contact alice = history.GetContactByUin("alice");
                    Assert.Equal(new[] { "Hi Bob", "How are you?" }, alice.Messages.Select(m => m.Text));
                    Assert.Equal(new System.DateTime(2010, 1, 1, 0, 1, 0, System.DateTimeKind.Utc), alice.Messages[1].DateTime.ToUniversalTime());
                    Assert.Equal("Meeting at noon", history.GetContactByUin("carol").Messages.Single().Text);
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(@"Software\America Online\AIM6\Users\aimtestlogin");
                }
            }
        }
    }
}
