using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class SearchTaskTests
    {
        private static Profile Extracted(string uin, params string[] texts)
        {
            Profile profile = new Profile(MessengerType.Digsby) { Uin = uin };
            History history = new History(uin);
            foreach (string text in texts)
            {
                history.AddMessage(MessengerType.Digsby, "aim", "bob", "Bob", "Brown", string.Empty, false, "2010-01-01 10:00:00", text, false);
            }
            HistoryManager.Instance.AddHistory(profile, history);
            return profile;
        }

        /// <summary>
        /// The found messages as the main window shows the session: profiles, contacts, messages.
        /// </summary>
        private static string[] FoundTexts(SearchTask task)
        {
            Assert.Null(task.Error);
            SearchSession session = SearchManager.Instance.SearchSessionList[task.SearchSessionGuid];
            return session.ProfilesWithFoundMessages
                .SelectMany(profile => HistoryManager.Instance.ProfileContacts[profile.Guid])
                .SelectMany(contact => HistoryManager.Instance.ContactHistory[contact.Guid])
                .Select(message => message.Text).ToArray();
        }

        [Fact]
        public void SearchesOneProfileByWordPickedInSearchForm()
        {
            using (TestFolder folder = new TestFolder())
            {
                Profile first = Extracted("first", "Lunch at noon", "see you");
                Profile second = Extracted("second", "lunch?");
                using (SearchForm form = new SearchForm(new[] { first, second }))
                {
                    form.Show();
                    FormFields.Get<TextBox>(form, "tbTextToSearch").Text = "LUNCH";
                    TreeView tree = FormFields.Get<TreeView>(form, "treeSearch");
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    FormFields.Click(form, "btOK");
                    SearchTask task = new SearchTask(new[] { form.KeyAbstractionToSearchAgainst }, form.SearchOptions);

                    task.Run();

                    Assert.Equal(new[] { "Lunch at noon" }, FoundTexts(task));
                    SearchSession session = SearchManager.Instance.SearchSessionList[task.SearchSessionGuid];
                    Assert.Same(first, ((SearchProfile)session.ProfilesWithFoundMessages.Single()).ReferredProfile);
                }
            }
        }

        [Theory]
        [InlineData(SearchType.File, "noon\nlunch?")]
        [InlineData(SearchType.Regexp, @"noon|\?$")]
        public void SearchesAllProfilesByFileOfWordsOrRegularExpression(SearchType searchType, string search)
        {
            using (TestFolder folder = new TestFolder())
            {
                Profile[] profiles = { Extracted("first", "Lunch at noon", "see you"), Extracted("second", "no", "lunch?") };
                string searchString = searchType == SearchType.File ? folder.Write("words.txt", search) : search;
                SearchTask task = new SearchTask(profiles, new SearchOptions(searchType, searchString));

                task.Run();

                Assert.Equal(new[] { "Lunch at noon", "lunch?" }, FoundTexts(task));
            }
        }

        [Fact]
        public void WordsFileWithoutWordsFailsRatherThanMatchingAll()
        {
            using (TestFolder folder = new TestFolder())
            {
                SearchTask task = new SearchTask(new[] { Extracted("first", "Hi") }, new SearchOptions(SearchType.File, folder.Write("words.txt", " \n")));

                task.Run();

                Assert.NotNull(task.Error);
            }
        }

        [Fact]
        public void SearchFormRejectsOversizedWordsFileAndBadExpression()
        {
            using (TestFolder folder = new TestFolder())
            {
                Assert.Null(SearchForm.CheckSearchString(SearchType.File, folder.Write("small.txt", new string('a', 10000))));
                Assert.NotNull(SearchForm.CheckSearchString(SearchType.File, folder.Write("big.txt", new string('a', 10001))));
                Assert.NotNull(SearchForm.CheckSearchString(SearchType.Regexp, "(lunch"));
            }
        }
    }
}
