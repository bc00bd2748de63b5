/*
 * Dialog for choosing how much history to use: all history, the last year, month, week or day, or
 * a range set by two date pickers. It closes with OK or Cancel, and callers read the choice back
 * through TimePeriodOptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QQ_Analyzer
{
	internal class SelectTimePeriodForm : System.Windows.Forms.Form
	{
		private TimePeriodOptions timePeriodOptions;

		public TimePeriodOptions TimePeriodOptions
		{
			get { return this.timePeriodOptions; }
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblSelectPeriod;
		private System.Windows.Forms.RadioButton rbAllHistory;
		private System.Windows.Forms.RadioButton rbLastYear;
		private System.Windows.Forms.RadioButton rbLastMonth;
		private System.Windows.Forms.RadioButton rbLastWeek;
		private System.Windows.Forms.RadioButton rbLastDay;
		private System.Windows.Forms.RadioButton rbSelectedDates;
		private System.Windows.Forms.DateTimePicker dateFrom;
		private System.Windows.Forms.DateTimePicker dateTo;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOK;

		/// <summary>
		/// Period buttons in the order of TimePeriod.
		/// </summary>
		private System.Windows.Forms.RadioButton[] periodButtons;

		public SelectTimePeriodForm(TimePeriodOptions timePeriodOptions)
		{
			this.InitializeComponent();
			HelpHelper.SetHelpTopic(this, HelpHelper.IDH_SELECT_TIME_PERIOD_FORM);
			this.periodButtons[timePeriodOptions == null ? (int)TimePeriod.AllHistory : (int)timePeriodOptions.TimePeriod].Checked = true;

			if (timePeriodOptions != null && timePeriodOptions.TimePeriod == TimePeriod.SelectedDates)
			{
				this.dateFrom.Value = timePeriodOptions.From;
				this.dateTo.Value = timePeriodOptions.To;
			}
		}

		private void InitializeComponent()
		{
			this.lblSelectPeriod = new Label { Text = "Export the history of:", Bounds = new Rectangle(12, 12, 260, 20) };
			this.rbAllHistory = new RadioButton { Text = "All time", Bounds = new Rectangle(20, 35, 250, 22) };
			this.rbLastYear = new RadioButton { Text = "The last year", Bounds = new Rectangle(20, 58, 250, 22) };
			this.rbLastMonth = new RadioButton { Text = "The last month", Bounds = new Rectangle(20, 81, 250, 22) };
			this.rbLastWeek = new RadioButton { Text = "The last week", Bounds = new Rectangle(20, 104, 250, 22) };
			this.rbLastDay = new RadioButton { Text = "The last day", Bounds = new Rectangle(20, 127, 250, 22) };
			this.rbSelectedDates = new RadioButton { Text = "These dates:", Bounds = new Rectangle(20, 150, 250, 22) };
			this.lblFrom = new Label { Text = "From", Bounds = new Rectangle(36, 178, 40, 20) };
			this.dateFrom = new DateTimePicker { Format = DateTimePickerFormat.Short, Bounds = new Rectangle(80, 175, 120, 22) };
			this.lblTo = new Label { Text = "To", Bounds = new Rectangle(36, 206, 40, 20) };
			this.dateTo = new DateTimePicker { Format = DateTimePickerFormat.Short, Bounds = new Rectangle(80, 203, 120, 22) };
			this.btOK = new Button { Text = "OK", Bounds = new Rectangle(116, 240, 75, 25) };
			this.btCancel = new Button { Text = "Cancel", Bounds = new Rectangle(197, 240, 75, 25), DialogResult = DialogResult.Cancel };
			this.periodButtons = new RadioButton[] { this.rbAllHistory, this.rbLastYear, this.rbLastMonth, this.rbLastWeek, this.rbLastDay, this.rbSelectedDates };
			this.btOK.Click += new EventHandler(this.btOK_Click);

			this.Controls.AddRange(this.periodButtons);
			this.Controls.AddRange(new Control[] { this.lblSelectPeriod, this.lblFrom, this.dateFrom, this.lblTo, this.dateTo, this.btOK, this.btCancel });
			this.Text = "Select time period";
			this.ClientSize = new Size(284, 277);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
		}

		private void btOK_Click(object sender, EventArgs e)
		{
			TimePeriod timePeriod = (TimePeriod)Array.FindIndex(this.periodButtons, button => button.Checked);
			this.timePeriodOptions = new TimePeriodOptions(timePeriod, this.dateFrom.Value, this.dateTo.Value);
			this.DialogResult = DialogResult.OK;
		}
	}
}
