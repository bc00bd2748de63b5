using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QQAnalyzer
{
	/// <summary>
	/// Main window: the tree of messengers, their profiles and contacts, the messages of the selected
	/// contact, the menu of every command, and a status bar that follows the running task.
	/// </summary>
	internal sealed class MainWindow : Form
	{
		#region Controls...
		private MenuStrip menu;
		private TreeView treeMessengers;
		private ListView listMessages;
		private StatusStrip statusBar;
		private ToolStripStatusLabel lblStatus;
		private ToolStripProgressBar progressBar;
		private ToolStripMenuItem menuMessageOrder;
		#endregion

		#region Privates...
		private TreeNode nodeInstalledIms;
		private TreeNode nodeFoundIms;
		private TreeNode nodeSearchResults;
		private readonly OnProgress taskProgress;
		private readonly OnTaskCompleted taskCompleted;
		#endregion

		#region Ctor & Dtor...
		public MainWindow()
		{
			this.InitializeComponent();
			this.taskProgress = delegate(string operationName, int percents)
			{
				new AsyncHelper(this, new TwoParameterDelegate(this.ShowProgress), operationName, percents).Invoke();
			};
			this.taskCompleted = delegate
			{
				new AsyncHelper(this, new OneParameterDelegate(this.OnTaskCompleted), TaskManager.Instance.ExecutingTask).Invoke();
			};
			TaskManager.Instance.Progress += this.taskProgress;
			TaskManager.Instance.TaskCompleted += this.taskCompleted;
			this.Disposed += delegate
			{
				TaskManager.Instance.Progress -= this.taskProgress;
				TaskManager.Instance.TaskCompleted -= this.taskCompleted;
			};
			HelpHelper.SetHelpTopic(this, HelpHelper.IDH_MAIN_WINDOW);
			this.AddInstalledProfiles();
		}
		#endregion

		#region Layout...
		private void InitializeComponent()
		{
			this.treeMessengers = new TreeView { Dock = DockStyle.Left, Width = 260, ImageList = Program.HistoryIcons, HideSelection = false };
			this.listMessages = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
			this.listMessages.Columns.Add("Time", 140);
			this.listMessages.Columns.Add("Direction", 80);
			this.listMessages.Columns.Add("Message", 420);
			this.lblStatus = new ToolStripStatusLabel("Ready") { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
			this.progressBar = new ToolStripProgressBar();
			this.statusBar = new StatusStrip();
			this.statusBar.Items.AddRange(new ToolStripItem[] { this.lblStatus, this.progressBar });
			this.menu = new MenuStrip();

			ToolStripMenuItem file = this.AddMenu(this.menu.Items, "&File", Keys.None, null);
			this.AddMenu(file.DropDownItems, "&Open profile...", Keys.Control | Keys.O, this.OpenProfile);
			this.AddMenu(file.DropDownItems, "&Search IMs...", Keys.None, this.SearchIms);
			this.AddMenu(file.DropDownItems, "&Export...", Keys.Control | Keys.E, this.ExportHistory);
			this.AddMenu(file.DropDownItems, "E&xit", Keys.None, delegate { this.Close(); });

			ToolStripMenuItem history = this.AddMenu(this.menu.Items, "&History", Keys.None, null);
			this.AddMenu(history.DropDownItems, "&Extract history", Keys.F5, this.ExtractHistory);
			this.AddMenu(history.DropDownItems, "Search &messages...", Keys.Control | Keys.F, this.SearchMessages);
			this.AddMenu(history.DropDownItems, "&Sort and filter contacts...", Keys.None, this.SortFilterContacts);
			this.menuMessageOrder = this.AddMenu(history.DropDownItems, "Message &order", Keys.None, null);
			foreach (MessageSortType sortType in Enum.GetValues(typeof(MessageSortType)))
			{
				ToolStripMenuItem item = this.AddMenu(this.menuMessageOrder.DropDownItems, sortType.ToString(), Keys.None, this.ChangeMessageOrder);
				item.Tag = sortType;
				item.Checked = sortType == HistoryManager.CurrentSortType;
			}

			ToolStripMenuItem bookmarks = this.AddMenu(this.menu.Items, "&Bookmarks", Keys.None, null);
			this.AddMenu(bookmarks.DropDownItems, "&Bookmark message", Keys.Control | Keys.B, this.AddBookmark);
			this.AddMenu(bookmarks.DropDownItems, "&Next bookmark", Keys.F2, this.GoToBookmark);
			this.AddMenu(bookmarks.DropDownItems, "&Previous bookmark", Keys.Shift | Keys.F2, this.GoToBookmark);

			ToolStripMenuItem help = this.AddMenu(this.menu.Items, "H&elp", Keys.None, null);
			this.AddMenu(help.DropDownItems, "&Help", Keys.None, delegate { HelpHelper.ShowHelp(this, HelpHelper.IDH_MAIN_WINDOW); });
			this.AddMenu(help.DropDownItems, "&Register...", Keys.None, delegate
			{
				using (RegisterForm registerForm = new RegisterForm(new ProtectionHelper(), RegisterForm.ShowCancel.ShowCancel))
				{
					registerForm.ShowDialog(this);
				}
			});
			this.AddMenu(help.DropDownItems, "&About...", Keys.None, delegate
			{
				using (AboutForm aboutForm = new AboutForm(new ProtectionHelper()))
				{
					aboutForm.ShowDialog(this);
				}
			});

			this.treeMessengers.AfterSelect += delegate { this.ShowMessages(); };
			this.Controls.AddRange(new Control[] { this.listMessages, this.treeMessengers, this.menu, this.statusBar });
			this.MainMenuStrip = this.menu;
			this.Text = ProductConstants.ProductName;
			this.ClientSize = new Size(900, 560);
			this.StartPosition = FormStartPosition.CenterScreen;

			this.nodeInstalledIms = this.AddNode(this.treeMessengers.Nodes, "Installed IMs", new TopLevel(TopLevelType.InstalledIms), null);
			this.nodeFoundIms = this.AddNode(this.treeMessengers.Nodes, "Found IMs", new TopLevel(TopLevelType.FoundIms), null);
			this.nodeSearchResults = this.AddNode(this.treeMessengers.Nodes, "Search results", new TopLevel(TopLevelType.SearchResults), null);
		}

		private ToolStripMenuItem AddMenu(ToolStripItemCollection items, string text, Keys shortcutKeys, EventHandler onClick)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, onClick);
			item.ShortcutKeys = shortcutKeys;
			items.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a tree node for a key abstraction, or for a messenger (its icon named after it).
		/// </summary>
		private TreeNode AddNode(TreeNodeCollection nodes, string text, object tag, string iconName)
		{
			KeyAbstraction keyAbstraction = tag as KeyAbstraction;
			TreeNode node = nodes.Add(text);
			node.Tag = tag;
			node.ImageKey = node.SelectedImageKey = (keyAbstraction != null) ? keyAbstraction.IconName : iconName;
			return node;
		}
		#endregion

		#region Tree...
		private void AddInstalledProfiles()
		{
			foreach (Messenger messenger in SupportedIms.Messengers)
			{
				this.GetMessengerNode(this.nodeInstalledIms, messenger);

				try
				{
					foreach (Profile profile in SupportedIms.GetAnalyzer(messenger).GetInstalledProfiles())
					{
						this.AddProfile(this.nodeInstalledIms, profile);
					}
				}
				catch (Exception ex)
				{
					this.lblStatus.Text = string.Format("{0} profiles could not be read: {1}", messenger, ex.Message);
				}
			}

			this.nodeInstalledIms.Expand();
		}

		private TreeNode GetMessengerNode(TreeNode rootNode, Messenger messenger)
		{
			foreach (TreeNode node in rootNode.Nodes)
			{
				if (messenger.Equals(node.Tag))
				{
					return node;
				}
			}

			return this.AddNode(rootNode.Nodes, messenger.ToString(), messenger, messenger.ToString());
		}

		/// <summary>
		/// Adds a profile under its messenger's node of a root node.
		/// </summary>
		private TreeNode AddProfile(TreeNode rootNode, Profile profile)
		{
			IList<Profile> profiles;

			if (!HistoryManager.Instance.AnalyzerProfiles.TryGetValue(profile.MessengerType, out profiles))
			{
				profiles = HistoryManager.Instance.AnalyzerProfiles[profile.MessengerType] = new List<Profile>();
			}

			profiles.Add(profile);
			TreeNode profileNode = this.AddNode(this.GetMessengerNode(rootNode, profile.MessengerType).Nodes, profile.Uin, profile, null);
			profileNode.EnsureVisible();
			return profileNode;
		}

		/// <summary>
		/// Shows the contacts of a profile node that HistoryManager holds, sorted and filtered by the profile's options.
		/// </summary>
		private void ShowContacts(TreeNode profileNode)
		{
			Profile profile = (Profile)profileNode.Tag;
			IList<Contact> contacts;

			profileNode.Nodes.Clear();

			if (HistoryManager.Instance.ProfileContacts.TryGetValue(profile.Guid, out contacts))
			{
				foreach (Contact contact in SortFilterManager.Instance.Apply(profile.Guid, contacts))
				{
					string text = (string.IsNullOrEmpty(contact.NickName) || (contact.NickName == contact.Uin))
						? contact.Uin
						: string.Format("{0} ({1})", contact.NickName, contact.Uin);
					this.AddNode(profileNode.Nodes, text, contact, null);
				}
			}

			profileNode.Expand();
		}

		private TreeNode FindNode(TreeNodeCollection nodes, Guid guid)
		{
			foreach (TreeNode node in nodes)
			{
				KeyAbstraction keyAbstraction = node.Tag as KeyAbstraction;
				TreeNode found = ((keyAbstraction != null) && (keyAbstraction.Guid == guid)) ? node : this.FindNode(node.Nodes, guid);

				if (found != null)
				{
					return found;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the node of the selected profile, or of the profile of the selected contact.
		/// </summary>
		private TreeNode SelectedProfileNode
		{
			get
			{
				TreeNode node = this.treeMessengers.SelectedNode;

				if ((node != null) && (node.Tag is Contact))
				{
					node = node.Parent;
				}

				return ((node != null) && (node.Tag is Profile)) ? node : null;
			}
		}

		private void ShowMessages()
		{
			Contact contact = (this.treeMessengers.SelectedNode != null) ? this.treeMessengers.SelectedNode.Tag as Contact : null;

			this.listMessages.BeginUpdate();
			this.listMessages.Items.Clear();

			if (contact != null)
			{
				foreach (Message message in HistoryManager.Instance.GetContactMessages(contact.Guid))
				{
					ListViewItem item = new ListViewItem(new string[] { message.DateTime.ToString(), message.Sent ? "Sent" : "Received", message.Text });
					item.Tag = message;
					this.listMessages.Items.Add(item);
				}
			}

			this.listMessages.EndUpdate();
		}
		#endregion

		#region Commands...
		private void ExtractHistory(object sender, EventArgs e)
		{
			TreeNode profileNode = this.SelectedProfileNode;

			if (profileNode == null)
			{
				this.lblStatus.Text = "Select a profile to extract its history.";
				return;
			}

			Profile profile = (Profile)profileNode.Tag;
			ExtractHistoryTask task = new ExtractHistoryTask(SupportedIms.GetAnalyzer(profile.MessengerType), profile);

			if (task.IsTaskAllowed(profile))
			{
				this.lblStatus.Text = string.Format("Extracting history of {0}...", profile.Uin);
				TaskManager.Instance.RegisterTask(task);
			}
		}

		private void OpenProfile(object sender, EventArgs e)
		{
			using (OpenProfileForm openProfileForm = new OpenProfileForm(this))
			{
				if ((openProfileForm.ShowDialog(this) == DialogResult.OK) && (openProfileForm.SelectedProfile != null))
				{
					this.treeMessengers.SelectedNode = this.AddProfile(this.nodeFoundIms, openProfileForm.SelectedProfile);
				}
			}
		}

		private void SearchIms(object sender, EventArgs e)
		{
			using (SearchImsForm searchImsForm = new SearchImsForm())
			{
				if (searchImsForm.ShowDialog(this) == DialogResult.OK)
				{
					this.lblStatus.Text = "Searching IMs...";
					TaskManager.Instance.RegisterTask(new SearchImsTask(searchImsForm.SearchImsOptions));
				}
			}
		}

		/// <summary>
		/// Searches the messages of the extracted profile picked in the search form, or of all extracted profiles.
		/// </summary>
		private void SearchMessages(object sender, EventArgs e)
		{
			List<Profile> extractedProfiles = new List<Profile>();

			foreach (IList<Profile> profiles in HistoryManager.Instance.AnalyzerProfiles.Values)
			{
				extractedProfiles.AddRange(profiles);
			}

			extractedProfiles.RemoveAll(profile => !HistoryManager.Instance.ProfileContacts.ContainsKey(profile.Guid));

			using (SearchForm searchForm = new SearchForm(extractedProfiles))
			{
				if (searchForm.ShowDialog(this) == DialogResult.OK)
				{
					KeyAbstraction area = searchForm.KeyAbstractionToSearchAgainst;
					this.lblStatus.Text = "Searching messages...";
					TaskManager.Instance.RegisterTask(new SearchTask(
						(area is Profile) ? new KeyAbstraction[] { area } : extractedProfiles, searchForm.SearchOptions));
				}
			}
		}

		/// <summary>
		/// Exports the extracted profiles of the selected node: a profile, a contact's profile, or the profiles under a messenger.
		/// </summary>
		private void ExportHistory(object sender, EventArgs e)
		{
			TreeNode node = this.SelectedProfileNode ?? this.treeMessengers.SelectedNode;
			List<KeyAbstraction> profiles = new List<KeyAbstraction>();

			this.CollectExtractedProfiles(node, profiles);

			if (profiles.Count == 0)
			{
				this.lblStatus.Text = "Select an extracted profile to export its history.";
				return;
			}

			using (ExportHistoryForm exportHistoryForm = new ExportHistoryForm(profiles))
			{
				if (exportHistoryForm.ShowDialog(this) == DialogResult.OK)
				{
					this.lblStatus.Text = "Exporting history...";
					TaskManager.Instance.RegisterTask(new ExportHistoryTask(profiles, exportHistoryForm.ExportHistoryOptions));
				}
			}
		}

		private void CollectExtractedProfiles(TreeNode node, List<KeyAbstraction> profiles)
		{
			if (node == null)
			{
				return;
			}

			if ((node.Tag is Profile) && HistoryManager.Instance.ProfileContacts.ContainsKey(((Profile)node.Tag).Guid))
			{
				profiles.Add((Profile)node.Tag);
			}

			foreach (TreeNode child in node.Nodes)
			{
				this.CollectExtractedProfiles(child, profiles);
			}
		}

		private void SortFilterContacts(object sender, EventArgs e)
		{
			TreeNode profileNode = this.SelectedProfileNode;

			if (profileNode == null)
			{
				this.lblStatus.Text = "Select a profile to sort and filter its contacts.";
				return;
			}

			Guid profileGuid = ((Profile)profileNode.Tag).Guid;

			using (SortFilterOptionsForm sortFilterForm = new SortFilterOptionsForm(SortFilterManager.Instance.GetOptions(profileGuid)))
			{
				if (sortFilterForm.ShowDialog(this) == DialogResult.OK)
				{
					SortFilterManager.Instance.SetOptions(profileGuid, sortFilterForm.ChosenOptions);
					this.ShowContacts(profileNode);
				}
			}
		}

		private void ChangeMessageOrder(object sender, EventArgs e)
		{
			HistoryManager.CurrentSortType = (MessageSortType)((ToolStripMenuItem)sender).Tag;

			foreach (ToolStripMenuItem item in this.menuMessageOrder.DropDownItems)
			{
				item.Checked = item == sender;
			}

			this.ShowMessages();
		}

		private void AddBookmark(object sender, EventArgs e)
		{
			Contact contact = (this.treeMessengers.SelectedNode != null) ? this.treeMessengers.SelectedNode.Tag as Contact : null;

			if ((contact == null) || (this.listMessages.SelectedItems.Count == 0))
			{
				this.lblStatus.Text = "Select a message to bookmark.";
				return;
			}

			BookmarkManager.Instance.AddBookmark(contact.Guid, ((Message)this.listMessages.SelectedItems[0].Tag).Guid);
			this.lblStatus.Text = string.Format("{0} bookmarks.", BookmarkManager.Instance.BookmarksCount);
		}

		/// <summary>
		/// Selects the next bookmark's contact and message (the previous one's, from the Previous command).
		/// </summary>
		private void GoToBookmark(object sender, EventArgs e)
		{
			Guid contactGuid;
			Guid messageGuid;
			bool found = (((ToolStripMenuItem)sender).ShortcutKeys & Keys.Shift) == Keys.Shift
				? BookmarkManager.Instance.PreviousBookmark(out contactGuid, out messageGuid)
				: BookmarkManager.Instance.NextBookmark(out contactGuid, out messageGuid);
			TreeNode contactNode = found ? this.FindNode(this.treeMessengers.Nodes, contactGuid) : null;

			if (contactNode == null)
			{
				this.lblStatus.Text = "No bookmark to go to.";
				return;
			}

			this.treeMessengers.SelectedNode = contactNode;

			foreach (ListViewItem item in this.listMessages.Items)
			{
				item.Selected = ((Message)item.Tag).Guid == messageGuid;

				if (item.Selected)
				{
					item.EnsureVisible();
				}
			}
		}
		#endregion

		#region Tasks...
		private void ShowProgress(object operationName, object percents)
		{
			this.lblStatus.Text = string.Format("{0}: {1}%", operationName, percents);
			this.progressBar.Value = Math.Max(0, Math.Min(100, (int)percents));
		}

		/// <summary>
		/// Shows what a task left: its error, the contacts of an extracted profile, the profiles a search found,
		/// or the messages a search found.
		/// </summary>
		private void OnTaskCompleted(object completedTask)
		{
			BaseTask task = completedTask as BaseTask;
			ExtractHistoryTask extractHistoryTask = completedTask as ExtractHistoryTask;
			SearchImsTask searchImsTask = completedTask as SearchImsTask;
			SearchTask searchTask = completedTask as SearchTask;

			this.lblStatus.Text = "Ready";
			this.progressBar.Value = 0;

			if ((task != null) && (task.Error != null))
			{
				using (ShowErrorForm showErrorForm = new ShowErrorForm(task.Error, ErrorType.Recoverable))
				{
					showErrorForm.ShowDialog(this);
				}
			}

			if (extractHistoryTask != null)
			{
				TreeNode profileNode = this.FindNode(this.treeMessengers.Nodes, extractHistoryTask.Profile.Guid);

				if (profileNode != null)
				{
					this.ShowContacts(profileNode);
				}
			}

			if ((searchImsTask != null) && (searchImsTask.Error == null))
			{
				using (FoundImsForm foundImsForm = new FoundImsForm(SearchManager.Instance.FoundIms[searchImsTask.SearchGuid], searchImsTask.LogFile))
				{
					if (foundImsForm.ShowDialog(this) == DialogResult.OK)
					{
						foreach (Profile profile in foundImsForm.ProfilesToAdd)
						{
							this.AddProfile(this.nodeFoundIms, profile);
						}
					}
				}
			}

			if ((searchTask != null) && (searchTask.Error == null))
			{
				SearchSession session = SearchManager.Instance.SearchSessionList[searchTask.SearchSessionGuid];
				TreeNode sessionNode = this.AddNode(this.nodeSearchResults.Nodes,
					string.Format("{0} \"{1}\" ({2:t})", session.SearchOptions.SearchType, session.SearchOptions.SearchString, session.StartedAt), session, null);

				foreach (Profile profile in session.ProfilesWithFoundMessages)
				{
					this.ShowContacts(this.AddNode(sessionNode.Nodes, profile.Uin, profile, null));
				}

				sessionNode.Expand();
				this.treeMessengers.SelectedNode = sessionNode;
			}
		}
		#endregion
	}
}
