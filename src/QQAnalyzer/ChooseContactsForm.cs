using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QQAnalyzer
{
	internal sealed partial class ChooseContactsForm : Form
	{
		#region Controls...
		private IContainer components;
		private Button btOK;
		private Button btCancel;
		private Button btSelectAll;
		private Button btSelectWithHistory;
		private Button btSelectNone;
		private ListView listContacts;
		private GroupBox gbSelectOptions;
		private RadioButton rbSelectedContacts;
		private RadioButton rbContactsWithHistory;
		private RadioButton rbAllContacts;
		private GroupBox gbContacts;
		#endregion

		#region Privates...
		private IEnumerable<KeyAbstraction> keyAbstractionsToGenerate = null;
		private ChosenContactsOptions chosenContactsOptions = null;
		#endregion

		#region Ctor & Dtor...
		/// <summary>
		/// Lists the contacts of the key abstractions, and shows the options chosen before (all contacts when none).
		/// </summary>
		public ChooseContactsForm(IEnumerable<KeyAbstraction> keyAbstractionsToGenerate, ChosenContactsOptions chosenContactsOptions)
		{
			this.keyAbstractionsToGenerate = keyAbstractionsToGenerate;
			this.InitializeComponent();
			HelpHelper.SetHelpTopic(this, HelpHelper.IDH_CHOOSE_CONTACTS_FORM);

			foreach (KeyAbstraction keyAbstraction in this.keyAbstractionsToGenerate)
			{
				IList<Contact> contacts;

				if (HistoryManager.Instance.ProfileContacts.TryGetValue(keyAbstraction.Guid, out contacts))
				{
					foreach (Contact contact in contacts)
					{
						ListViewItem item = new ListViewItem(new string[] { contact.DisplayName, contact.Uin, HistoryManager.Instance.ContactHistory[contact.Guid].Count.ToString() });
						item.Tag = contact;
						item.Checked = chosenContactsOptions == null || chosenContactsOptions.ChosenContacts.Contains(contact.Guid);
						this.listContacts.Items.Add(item);
					}
				}
			}

			ContactsGenerationType generationType = chosenContactsOptions == null ? ContactsGenerationType.All : chosenContactsOptions.GenerationType;
			this.rbAllContacts.Checked = generationType == ContactsGenerationType.All;
			this.rbContactsWithHistory.Checked = generationType == ContactsGenerationType.HavingHistory;
			this.rbSelectedContacts.Checked = generationType == ContactsGenerationType.Selected;
			this.gbContacts.Enabled = this.rbSelectedContacts.Checked;
		}
		#endregion

		#region Properties...

		#region ChosenContactsOptions ChosenContactsOptions
		public ChosenContactsOptions ChosenContactsOptions
		{
			get { return this.chosenContactsOptions; }
		}
		#endregion

		#endregion

		#region Inner logic...
		private void InitializeComponent()
		{
			this.gbSelectOptions = new GroupBox { Text = "Export", Bounds = new Rectangle(12, 8, 410, 95) };
			this.rbAllContacts = new RadioButton { Text = "All contacts", Bounds = new Rectangle(12, 20, 380, 22) };
			this.rbContactsWithHistory = new RadioButton { Text = "Contacts with history in the time period", Bounds = new Rectangle(12, 43, 380, 22) };
			this.rbSelectedContacts = new RadioButton { Text = "The contacts checked below", Bounds = new Rectangle(12, 66, 380, 22) };
			this.gbContacts = new GroupBox { Text = "Contacts", Bounds = new Rectangle(12, 110, 410, 300) };
			this.listContacts = new ListView { View = View.Details, CheckBoxes = true, FullRowSelect = true, Bounds = new Rectangle(12, 20, 386, 235) };
			this.listContacts.Columns.Add("Contact", 180);
			this.listContacts.Columns.Add("UIN", 120);
			this.listContacts.Columns.Add("Messages", 70);
			this.btSelectAll = new Button { Text = "All", Bounds = new Rectangle(12, 264, 110, 25) };
			this.btSelectWithHistory = new Button { Text = "With history", Bounds = new Rectangle(128, 264, 110, 25) };
			this.btSelectNone = new Button { Text = "None", Bounds = new Rectangle(244, 264, 110, 25) };
			this.btOK = new Button { Text = "OK", Bounds = new Rectangle(266, 420, 75, 25) };
			this.btCancel = new Button { Text = "Cancel", Bounds = new Rectangle(347, 420, 75, 25), DialogResult = DialogResult.Cancel };
			this.rbSelectedContacts.CheckedChanged += delegate { this.gbContacts.Enabled = this.rbSelectedContacts.Checked; };
			this.btSelectAll.Click += delegate { this.CheckContacts(contact => true); };
			this.btSelectWithHistory.Click += delegate { this.CheckContacts(contact => HistoryManager.Instance.ContactHistory[contact.Guid].Count > 0); };
			this.btSelectNone.Click += delegate { this.CheckContacts(contact => false); };
			this.btOK.Click += new EventHandler(this.btOK_Click);

			this.gbSelectOptions.Controls.AddRange(new Control[] { this.rbAllContacts, this.rbContactsWithHistory, this.rbSelectedContacts });
			this.gbContacts.Controls.AddRange(new Control[] { this.listContacts, this.btSelectAll, this.btSelectWithHistory, this.btSelectNone });
			this.Controls.AddRange(new Control[] { this.gbSelectOptions, this.gbContacts, this.btOK, this.btCancel });
			this.Text = "Choose contacts";
			this.ClientSize = new Size(434, 457);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
		}

		private void CheckContacts(Func<Contact, bool> check)
		{
			foreach (ListViewItem item in this.listContacts.Items)
			{
				item.Checked = check((Contact)item.Tag);
			}
		}

		private void btOK_Click(object sender, EventArgs e)
		{
			this.chosenContactsOptions = new ChosenContactsOptions();
			this.chosenContactsOptions.GenerationType = this.rbSelectedContacts.Checked ? ContactsGenerationType.Selected : (this.rbContactsWithHistory.Checked ? ContactsGenerationType.HavingHistory : ContactsGenerationType.All);
			this.chosenContactsOptions.ChosenContacts = this.listContacts.CheckedItems.Cast<ListViewItem>().Select(item => ((Contact)item.Tag).Guid).ToList();
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
