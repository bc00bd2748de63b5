/*
 * Dialog for choosing how much history to use: all history, the last year, month, week or day, or
 * a range set by two date pickers. It closes with OK or Cancel, and callers read the choice back
 * through TimePeriodOptions.
 */
using System.ComponentModel;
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
	}
}
