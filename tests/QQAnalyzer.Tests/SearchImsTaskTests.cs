using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class SearchImsTaskTests
    {
        private const string DigsbyLine = "<div class=\"buddy message\" auto=\"false\" timestamp=\"2010-01-01 10:00:00\"><span class=\"buddy\">Alice Smith:</span> <span class=\"msgcontent\">Hi</span></div>\n";

        [Fact]
        public void FindsProfilesOfTwoMessengersInFolderAndFoundImsFormGivesTheCheckedOnes()
        {
            using (TestFolder folder = new TestFolder())
            {
                folder.Write("disk/Digsby Logs/alice_aim/aim/alice_aim/1.html", DigsbyLine);
                folder.Write("disk/aim/mylogin.txt", "AIMLogger settings");
                SearchImsTask task = new SearchImsTask(new SearchImsOptions
                {
                    SearchImsOptionsType = SearchImsOptionsType.SelectedFolder,
                    SelectedFolder = Path.Combine(folder.Path, "disk"),
                    ImTypesToSearch = new List<MessengerType> { MessengerType.Aim, MessengerType.Digsby }
                });

                task.Run();

                List<ImsSearchResult> found = SearchManager.Instance.FoundIms[task.SearchGuid];
                Assert.Equal(new[] { "Aim mylogin", "Digsby alice_aim" }, found.Select(r => r.Profile.MessengerType + " " + r.Profile.Uin));
                Assert.Contains("Found Digsby profile alice_aim", File.ReadAllText(task.LogFile));
                using (FoundImsForm form = new FoundImsForm(found, task.LogFile))
                {
                    form.Show();
                    FormFields.Click(form, "btSelectNone");
                    FormFields.Get<ListView>(form, "listProfiles").Items[1].Checked = true;
                    FormFields.Click(form, "btOK");

                    Assert.Same(found[1].Profile, form.ProfilesToAdd.Single());
                }
            }
        }

        [Fact]
        public void OpensProfileByHandThenExtractsIt()
        {
            using (TestFolder folder = new TestFolder())
            using (OpenProfileForm form = new OpenProfileForm(null))
            {
                form.Show();
                folder.Write("chats/Digsby Logs/alice_aim/aim/alice_aim/1.html", DigsbyLine);
                FormFields.Get<ListView>(form, "listMessengers").Items.Cast<ListViewItem>().Single(i => i.Text == "Digsby").Selected = true;
                FormFields.Get<TextBox>(form, "tbProfilePath").Text = Path.Combine(folder.Path, "chats");
                FormFields.Click(form, "btOK");
                Profile profile = form.SelectedProfile;

                new ExtractHistoryTask(SupportedIms.GetAnalyzer(profile.MessengerType), profile).Run();

                Contact alice = HistoryManager.Instance.ProfileContacts[profile.Guid].Single();
                Assert.Equal("Hi", HistoryManager.Instance.ContactHistory[alice.Guid].Single().Text);
            }
        }
    }
}
