using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class MainWindowTests
    {
        private const string AimKey = @"Software\America Online\AIM6\Users\windowlogin";

        private static ToolStripMenuItem Menu(Form window, params string[] path)
        {
            ToolStripItemCollection items = window.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(menuItem => menuItem.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        private static string[] Texts(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(item => item.SubItems[2].Text).ToArray();
        }

        /// <summary>
        /// Makes an AIM profile on disk, shows the main window and extracts the profile from its menu.
        /// </summary>
        private static MainWindow ExtractedWindow(TestFolder folder, out TreeNode profileNode)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AimKey))
            {
                key.SetValue("logfilepath", folder.Path);
            }
            folder.Write("windowlogin/alice.txt", "17;1262304000;x;alice;Hi Bob\n17;1262304060;x;alice;How are you?\n");
            folder.Write("windowlogin/carol.txt", "23;1262390400;x;carol;Meeting at noon\n");
            MainWindow window = new MainWindow();
            Registry.CurrentUser.DeleteSubKeyTree(AimKey);
            window.Show();
            TreeView tree = FormFields.Get<TreeView>(window, "treeMessengers");
            TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(messenger => messenger.Text == "Aim")
                .Nodes.Cast<TreeNode>().Single(profile => profile.Text == "windowlogin");
            tree.SelectedNode = node;
            Menu(window, "&History", "&Extract history").PerformClick();
            FormFields.WaitFor(() => node.Nodes.Count == 2);
            profileNode = node;
            return window;
        }

        [Fact]
        public void StartChecksLicenceThenListsEveryMessengerAndInstalledProfile()
        {
            using (TestFolder folder = new TestFolder())
            {
                bool runUnregistered = false;
                FormFields.WhenShown<RegisterForm>(form =>
                {
                    runUnregistered = true;
                    FormFields.Click(form, "btRunUnregistered");
                });

                NativeStartup.Startup(false, false);

                Assert.True(runUnregistered);
                TreeNode profileNode;
                using (MainWindow window = ExtractedWindow(folder, out profileNode))
                {
                    Assert.Equal(SupportedIms.Messengers.Select(messenger => messenger.ToString()),
                        profileNode.TreeView.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));
                }
            }
        }

        [Fact]
        public void ExtractedContactShowsItsMessagesInTheChosenOrder()
        {
            using (TestFolder folder = new TestFolder())
            {
                TreeNode profileNode;
                using (MainWindow window = ExtractedWindow(folder, out profileNode))
                {
                    ListView list = FormFields.Get<ListView>(window, "listMessages");
                    profileNode.TreeView.SelectedNode = profileNode.Nodes.Cast<TreeNode>().Single(node => node.Text.Contains("alice"));
                    Assert.Equal(new[] { "Hi Bob", "How are you?" }, Texts(list));

                    Menu(window, "&History", "Message &order", "ByTimeDesc").PerformClick();
                    Assert.Equal(new[] { "How are you?", "Hi Bob" }, Texts(list));
                    Menu(window, "&History", "Message &order", "ByTimeAsc").PerformClick();
                }
            }
        }

        [Fact]
        public void SortAndFilterDialogFiltersTheProfilesContacts()
        {
            using (TestFolder folder = new TestFolder())
            {
                TreeNode profileNode;
                using (MainWindow window = ExtractedWindow(folder, out profileNode))
                {
                    FormFields.WhenShown<SortFilterOptionsForm>(form =>
                    {
                        FormFields.Get<RadioButton>(form, "rbFilterByFirstLetter").Checked = true;
                        FormFields.Get<TextBox>(form, "tbFirstFilterLetters").Text = "CA";
                        FormFields.Click(form, "btOK");
                    });

                    Menu(window, "&History", "&Sort and filter contacts...").PerformClick();

                    Assert.Equal(new[] { "23 (carol)" }, profileNode.Nodes.Cast<TreeNode>().Select(node => node.Text));
                }
            }
        }

        [Fact]
        public void BookmarksLeadBackToTheirMessagesInTurn()
        {
            using (TestFolder folder = new TestFolder())
            {
                TreeNode profileNode;
                using (MainWindow window = ExtractedWindow(folder, out profileNode))
                {
                    TreeView tree = profileNode.TreeView;
                    ListView list = FormFields.Get<ListView>(window, "listMessages");
                    foreach (string text in new[] { "How are you?", "Meeting at noon" })
                    {
                        tree.SelectedNode = profileNode.Nodes.Cast<TreeNode>().Single(node => ((Contact)node.Tag).Messages.Any(message => message.Text == text));
                        list.Items.Cast<ListViewItem>().Single(item => item.SubItems[2].Text == text).Selected = true;
                        Menu(window, "&Bookmarks", "&Bookmark message").PerformClick();
                    }

                    Menu(window, "&Bookmarks", "&Next bookmark").PerformClick();
                    Assert.Equal("How are you?", list.SelectedItems[0].SubItems[2].Text);
                    Menu(window, "&Bookmarks", "&Previous bookmark").PerformClick();
                    Assert.Equal("Meeting at noon", list.SelectedItems[0].SubItems[2].Text);
                    Assert.Contains("carol", tree.SelectedNode.Text);
                }
            }
        }

        [Fact]
        public void HelpAboutRegisterAndAFailedTaskShowTheirDialogs()
        {
            using (TestFolder folder = new TestFolder())
            using (MainWindow window = new MainWindow())
            {
                window.Show();
                Menu(window, "H&elp", "&Help").PerformClick();

                string registeredTo = null;
                FormFields.WhenShown<AboutForm>(form =>
                {
                    registeredTo = FormFields.Get<Label>(form, "lblRegisteredTo").Text;
                    form.Close();
                });
                Menu(window, "H&elp", "&About...").PerformClick();
                Assert.Equal("Registered to: unregistered copy", registeredTo);

                DialogResult afterCode = DialogResult.OK;
                FormFields.WhenShown<RegisterForm>(form =>
                {
                    FormFields.Get<TextBox>(form, "tbRegistrationCode").Text = "1234-5678-9ABC-DEF0";
                    FormFields.WhenShown<Form>(refusal => refusal.Close());
                    FormFields.Click(form, "btOK");
                    afterCode = form.DialogResult;
                    FormFields.Click(form, "btExit");
                });
                Menu(window, "H&elp", "&Register...").PerformClick();
                Assert.Equal(DialogResult.None, afterCode);

                string errorText = null;
                FormFields.WhenShown<ShowErrorForm>(form =>
                {
                    errorText = FormFields.Get<TextBox>(form, "tbExceptionText").Text;
                    FormFields.Click(form, "btExit");
                });
                ExtractHistoryTask failing = new ExtractHistoryTask(SupportedIms.GetAnalyzer(MessengerType.Hello), new Profile(MessengerType.Hello));
                TaskManager.Instance.RegisterTask(failing);
                FormFields.WaitFor(() => errorText != null);
                Assert.Contains("ArgumentNullException", errorText);
                Assert.Contains(failing.LogFile, errorText);
            }
        }
    }
}
