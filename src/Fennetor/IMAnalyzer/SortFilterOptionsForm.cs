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
        /// Gets chosen sort and filter options.
        /// </summary>
        public SortFilterOptions ChosenOptions
        {
            // Returns the stored reference directly, with no copy; until the form assigns
            // chosenOptions, the value is null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return chosenOptions;
            }
        }
    }
}
