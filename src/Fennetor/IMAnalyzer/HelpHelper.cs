namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Container for unmanaged help constants.
    /// </summary>
    internal sealed class HelpHelper
    {
        /// <summary>
        /// Display contex.
        /// </summary>
        internal const uint HELP_CONTEXT = 1;

        /// <summary>
        /// Close help continutity.
        /// </summary>
        internal const uint HELP_QUIT = 2;

        /// <summary>
        /// Open index help.
        /// </summary>
        internal const uint HELP_INDEX = 3;

        /// <summary>
        /// Open contents help.
        /// </summary>
        internal const uint HELP_CONTENTS = 3;

        /// <summary>
        /// Open default about help help.
        /// </summary>
        internal const uint HELP_HELPONHELP = 4;

        /// <summary>
        /// set index help.
        /// </summary>
        internal const uint HELP_SETINDEX = 5;

        /// <summary>
        /// set contents.
        /// </summary>
        internal const uint HELP_SETCONTENTS = 5;

        /// <summary>
        /// Context sensiivr help.
        /// </summary>
        internal const uint HELP_CONTEXTPOPUP = 8;

        /// <summary>
        /// Help to display is a file name.
        /// </summary>
        internal const uint HELP_FORCEFILE = 9;

        /// <summary>
        /// Display string resource id.
        /// </summary>
        internal const uint HELP_KEY = 257;

        /// <summary>
        /// Execute keyword help command.
        /// </summary>
        internal const uint HELP_COMMAND = 258;

        /// <summary>
        /// Display string resource id.
        /// </summary>
        internal const uint HELP_PARTIALKEY = 261;

        /// <summary>
        /// Display string resource id.
        /// </summary>
        internal const uint HELP_MULTIKEY = 513;

        /// <summary>
        /// Position call.
        /// </summary>
        internal const uint HELP_SETWINPOS = 515;

        /// <summary>
        /// Context help for W.
        /// </summary>
        internal const uint HELP_CONTEXTMENU = 10;

        /// <summary>
        /// Display keyword help.
        /// </summary>
        internal const uint HELP_FINDER = 11;

        /// <summary>
        /// WM-HELP message.
        /// </summary>
        internal const uint HELP_WM_HELP = 12;

        /// <summary>
        /// Display help in a popup window.
        /// </summary>
        internal const uint HELP_SETPOPUP_POS = 13;

        /// <summary>
        /// Help to display is a tutorial.
        /// </summary>
        internal const uint HELP_TCARD = 0x8000;

        /// <summary>
        /// Run era tutorial.
        /// </summary>
        internal const uint HELP_TCARD_DATA = 16;

        /// <summary>
        /// Run era tutorial.
        /// </summary>
        internal const uint HELP_TCARD_OTHER_CALLER = 17;

        /// <summary>
        /// No Help avalivle for this control.
        /// </summary>
        internal const uint IDH_NO_HELP = 28440;

        /// <summary>
        /// No help associated with his control.
        /// </summary>
        internal const uint IDH_MISSING_CONTEXT = 28441;

        /// <summary>
        /// Dialog help with generic help topic.
        /// </summary>
        internal const uint IDH_GENERIC_HELP_BUTTON = 28442;

        /// <summary>
        /// Buttof OK html help.
        /// </summary>
        internal const uint IDH_OK = 28443;

        /// <summary>
        /// Button cancel html help.
        /// </summary>
        internal const uint IDH_CANCEL = 28444;

        /// <summary>
        /// Dialog Help button with no_id help context.
        /// </summary>
        internal const uint IDH_HELP = 28445;

        /// <summary>
        /// License agreement topic html id.
        /// </summary>
        public const int License_Agreement = 100;

        /// <summary>
        /// License registration topic html id.
        /// </summary>
        public const int IDH_REGISTERING = 110;

        /// <summary>
        /// Legal information topic html id.
        /// </summary>
        public const int Legal_Information = 120;

        /// <summary>
        /// Contact information topic html id.
        /// </summary>
        public const int Contact_Information = 130;

        /// <summary>
        /// Demo restrictions topic html id.
        /// </summary>
        public const int IDH_DEMO_RESTRICTIONS = 10010;

        /// <summary>
        /// Other products topic html id.
        /// </summary>
        public const int IDH_OTHER_PRODUCTS = 10090;

        /// <summary>
        /// Uninstall topic html id.
        /// </summary>
        public const int IDH_UNINSTALL = 10100;

        /// <summary>
        /// Getting started with application topic html id.
        /// </summary>
        public const int IDH_GETTING_STARTED = 10200;

        /// <summary>
        /// Choose contacts form topic html id.
        /// </summary>
        public const int IDH_CHOOSE_CONTACTS_FORM = 10210;

        /// <summary>
        /// Export history form topic html id.
        /// </summary>
        public const int IDH_EXPORT_HISTORY_FORM = 10220;

        /// <summary>
        /// Found ims form topic html id.
        /// </summary>
        public const int IDH_FOUND_IMS_FORM = 10230;

        /// <summary>
        /// Open profile form topic html id.
        /// </summary>
        public const int IDH_OPEN_PROFILE_FORM = 10250;

        /// <summary>
        /// Registration form topic html id.
        /// </summary>
        public const int IDH_REGISTRATION_FORM = 10260;

        /// <summary>
        /// Search form topic html id.
        /// </summary>
        public const int IDH_SEARCH_FORM = 10270;

        /// <summary>
        /// Search ims form topic html id.
        /// </summary>
        public const int IDH_SEARCH_IMS_FORM = 10280;

        /// <summary>
        /// Select time period form topic html id.
        /// </summary>
        public const int IDH_SELECT_TIME_PERIOD_FORM = 10290;

        /// <summary>
        /// Show error form topic html id.
        /// </summary>
        public const int IDH_SHOW_ERROR_FORM = 10300;

        /// <summary>
        /// Sort filter options form topic html id.
        /// </summary>
        public const int IDH_SORT_FILTER_OPTIONS_FORM = 10310;

        /// <summary>
        /// How to extract history topic html id.
        /// </summary>
        public const int IDH_HOW_TO_EXTRACT_HISTORY = 10400;

        /// <summary>
        /// Exporting history topic html id.
        /// </summary>
        public const int IDH_EXPORTING_HISTORY = 10410;

        /// <summary>
        /// Filtering history topic html id.
        /// </summary>
        public const int IDH_FILTERING_HISTORY = 10420;

        /// <summary>
        /// How to search history topic html id.
        /// </summary>
        public const int IDH_HOW_TO_SEARCH_HISTORY = 10430;

        /// <summary>
        /// How to search profiles topic html id.
        /// </summary>
        public const int IDH_HOW_TO_SEARCH_PROFILES = 10440;

        /// <summary>
        /// How to select profile manually topic html id.
        /// </summary>
        public const int IDH_HOW_TO_SELECT_PROFILE_MANUALLY = 10450;

        /// <summary>
        /// Main window topic html id.
        /// </summary>
        public const int IDH_MAIN_WINDOW = 10480;

        /// <summary>
        /// Messengters tree topic html id.
        /// </summary>
        public const int IDH_MESSENGERS_TREE = 10490;

        /// <summary>
        /// Open profile folder topic html id.
        /// </summary>
        public const int IDH_OPEN_PROFILE_FOLDER = 10500;

        /// <summary>
        /// Sorting contacts topic html id.
        /// </summary>
        public const int IDH_SORTING_CONTACTS = 10510;

        /// <summary>
        /// Invokes the unmanaged function.
        /// </summary>
        /// <param name="hWndMain">Parameter handle.</param>
        /// <param name="lpszHelp">Parameter lpszHelp.</param>
        /// <param name="uCommand">Parameter ucommand.</param>
        /// <param name="dwData">Parameter dwData.</param>
        /// <returns>Bool value.</returns>
        [DllImport("user32.dll")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static extern bool WinHelp(IntPtr hWndMain, string lpszHelp, uint uCommand, uint dwData);

        /// <summary>
        /// Shows help topic of a form.
        /// </summary>
        /// <param name="form">Form asking for help.</param>
        /// <param name="topicId">Help topic html id.</param>
        internal static void ShowHelp(Form form, int topicId)
        {
            WinHelp(form.Handle, Constants.HelpFileName, HELP_CONTEXT, (uint)topicId);
        }

        /// <summary>
        /// Lets F1 anywhere on a form show its help topic (the form sees the key first).
        /// </summary>
        /// <param name="form">Form asking for help.</param>
        /// <param name="topicId">Help topic html id.</param>
        internal static void SetHelpTopic(Form form, int topicId)
        {
            form.KeyPreview = true;
            form.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.F1)
                {
                    ShowHelp(form, topicId);
                    e.SuppressKeyPress = true;
                }
            };
        }
    }
}
