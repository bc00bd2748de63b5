using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class QipAnalyzerTests
    {
        private const string Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\QIP2005";

        [Fact]
        public void ExtractsDialogsOfInstalledProfileWithContactListNames()
        {
            using (TestFolder folder = new TestFolder())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue("UninstallString", folder.Path + "/unins000.exe");
                folder.Write("Users/12345/History/111.txt", "====================   01.01.2010  Dialog with Alice ==================\n"
                    + "--------------------------------------<-\nAlice </b> [10:00:00]\nHi\nHow are you?\n\n"
                    + "-------------------------------------->-\nMe </b> [10:01:00]\nFine\n");
                folder.Write("Users/12345/History/222.txt", "====================   02.01.2010  Dialog with Bob ==================\n"
                    + "--------------------------------------<-\nBob [11:00:00]\nLunch?\n");
                folder.Write("Users/12345/contacts.cl", "\"Ally\" 111  name=\"Alice Smith\" nick=\"al\" icon=\"0\"  last=\"01.01.2010\"  last_time=\"10:01\"\n");
                try
                {
                    global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Qip);

                    History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());

                    Contact alice = history.GetContactByUin("111");
                    Assert.Equal("Ally", alice.NickName);
                    Assert.Equal(new[] { "Hi" + System.Environment.NewLine + "How are you?", "Fine" }, alice.Messages.Select(m => m.Text));
                    Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                    Assert.Equal(new System.DateTime(2010, 1, 1, 10, 1, 0), alice.Messages[1].DateTime);
                    Contact bob = history.GetContactByUin("222");
                    Assert.Equal("Bob", bob.NickName);
                    Assert.Equal(new System.DateTime(2010, 1, 2, 11, 0, 0), bob.Messages.Single().DateTime);
                    Assert.Equal("12345", analyzer.SearchProfiles(folder.Path).Single().Profile.Uin);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(Key);
                }
            }
        }
    }
}
