/*
 * Dialog in which the user picks a messenger from a list and a profile folder, and which then
 * hands the chosen profile back to its caller.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace QQAnalyzer
{
    internal sealed class OpenProfileForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Button btCancel;
        private Button btOK;
        private Button btSelectFolder;
        private TextBox tbProfilePath;
        private Label label1;
        private ListView listMessengers;
        private Label label2;

        /// <summary>
        /// Nullable, so "no messenger chosen" stays distinct from every MessengerType value.
        /// </summary>
        private MessengerType? messengerType;
        
        private Form mainForm;

        /// <value>The selected profile.</value>
        public Profile SelectedProfile
        {
            get
            {
            	return this.profile;
            }
        }

        private Profile profile;
    }
}
