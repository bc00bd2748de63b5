using System.Collections.Generic;
using System.ComponentModel;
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

		#region Properties...

		#region ChosenContactsOptions ChosenContactsOptions
		public ChosenContactsOptions ChosenContactsOptions
		{
			get { return this.chosenContactsOptions; }
		}
		#endregion

		#endregion
	}
}
