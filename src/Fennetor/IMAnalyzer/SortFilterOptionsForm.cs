/*
 * Dialog that holds both the options configured earlier and the ones the user is choosing now.
 * Radio buttons set the sort mode (none, last name, nick or uin) and the filter mode (none, first
 * letters, or no history), and a text box holds the letters for filtering. Keeping two option
 * fields lets the form show the earlier settings while it builds a separate new choice. Callers
 * read that choice through ChosenOptions once the dialog is done.
 */
namespace Fennetor.IMAnalyzer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Sort and filter options form.
    /// </summary>
    internal sealed class SortFilterOptionsForm : Form
    {
        /// <summary>
        /// Sort and filter options configured earlier.
        /// </summary>
        private SortFilterOptions options;

        /// <summary>
        /// Sort and filter options chosen.
        /// </summary>
        private SortFilterOptions chosenOptions;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// OK button.
        /// </summary>
        private Button btOK;

        /// <summary>
        /// Cancel button.
        /// </summary>
        private Button btCancel;

        /// <summary>
        /// Sort options group.
        /// </summary>
        private GroupBox gbSort;

        /// <summary>
        /// Sort by last name option.
        /// </summary>
        private RadioButton rbSortByLastName;

        /// <summary>
        /// Sort by nick option.
        /// </summary>
        private RadioButton rbSortByNick;

        /// <summary>
        /// Sort by uin option.
        /// </summary>
        private RadioButton rbSortByUin;

        /// <summary>
        /// No sorting option.
        /// </summary>
        private RadioButton rbSortNone;

        /// <summary>
        /// Filter options group.
        /// </summary>
        private GroupBox gbFilter;

        /// <summary>
        /// Filter by first letters option.
        /// </summary>
        private RadioButton rbFilterByFirstLetter;

        /// <summary>
        /// No filtering option.
        /// </summary>
        private RadioButton rbFilterNone;

        /// <summary>
        /// Filter contacts with history absense option.
        /// </summary>
        private RadioButton rbFilterByHistoryAbsense;

        /// <summary>
        /// First letters to filter by.
        /// </summary>
        private TextBox tbFirstFilterLetters;

        /// <summary>
        /// Initializes a new instance of the SortFilterOptionsForm class.
        /// </summary>
        /// <param name="options">Sort and filter options configured earlier.</param>
        public SortFilterOptionsForm(SortFilterOptions options)
        {
            this.options = options;
            gbSort = new GroupBox { Text = "Sort contacts", Location = new Point(12, 12), Size = new Size(160, 124) };
            rbSortNone = new RadioButton { Text = "Don't sort", Location = new Point(10, 20), AutoSize = true, Checked = options.SortMode == SortMode.None };
            rbSortByUin = new RadioButton { Text = "By uin", Location = new Point(10, 44), AutoSize = true, Checked = options.SortMode == SortMode.ByUin };
            rbSortByNick = new RadioButton { Text = "By nick", Location = new Point(10, 68), AutoSize = true, Checked = options.SortMode == SortMode.ByNick };
            rbSortByLastName = new RadioButton { Text = "By last name", Location = new Point(10, 92), AutoSize = true, Checked = options.SortMode == SortMode.ByLastName };
            gbFilter = new GroupBox { Text = "Filter contacts", Location = new Point(184, 12), Size = new Size(200, 124) };
            rbFilterNone = new RadioButton { Text = "Don't filter", Location = new Point(10, 20), AutoSize = true, Checked = options.FilterMode == FilterMode.None };
            rbFilterByFirstLetter = new RadioButton { Text = "By first letters:", Location = new Point(10, 44), AutoSize = true, Checked = options.FilterMode == FilterMode.ByFirstLetters };
            tbFirstFilterLetters = new TextBox { Text = options.FirstLetters, Location = new Point(28, 66), Width = 150 };
            rbFilterByHistoryAbsense = new RadioButton { Text = "Hide contacts without history", Location = new Point(10, 92), AutoSize = true, Checked = options.FilterMode == FilterMode.ByHistoryAbsense };
            btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(228, 146) };
            btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(309, 146) };
            gbSort.Controls.AddRange(new Control[] { rbSortNone, rbSortByUin, rbSortByNick, rbSortByLastName });
            gbFilter.Controls.AddRange(new Control[] { rbFilterNone, rbFilterByFirstLetter, tbFirstFilterLetters, rbFilterByHistoryAbsense });
            btOK.Click += delegate
            {
                chosenOptions = new SortFilterOptions(
                    rbSortByUin.Checked ? SortMode.ByUin : rbSortByNick.Checked ? SortMode.ByNick : rbSortByLastName.Checked ? SortMode.ByLastName : SortMode.None,
                    rbFilterByFirstLetter.Checked ? FilterMode.ByFirstLetters : rbFilterByHistoryAbsense.Checked ? FilterMode.ByHistoryAbsense : FilterMode.None,
                    tbFirstFilterLetters.Text);
            };
            Controls.AddRange(new Control[] { gbSort, gbFilter, btOK, btCancel });
            Text = "Sort and filter contacts";
            ClientSize = new Size(396, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btOK;
            CancelButton = btCancel;
            HelpHelper.SetHelpTopic(this, HelpHelper.IDH_SORT_FILTER_OPTIONS_FORM);
        }

        /// <summary>
        /// Gets chosen sort and filter options.
        /// </summary>
        public SortFilterOptions ChosenOptions
        {
            // Returns the stored reference directly, with no copy; until OK assigns
            // chosenOptions, the value is null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return chosenOptions;
            }
        }
    }
}
