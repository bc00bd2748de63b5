/*
 * Shows an exception in a fixed dialog whose message and close button depend on whether the error
 * is fatal or recoverable. The full text, the exception's ToString plus the log of a
 * RecoverableException when that file exists, is built once in the constructor and shared by the
 * details box, Copy, Save and Send. Details toggles the client area between a collapsed and an
 * expanded height, starting collapsed. The close button also ends the application when the error
 * is fatal.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal sealed class ShowErrorForm : Form
{
    private System.ComponentModel.IContainer components;
    private bool detailsCollapsed;
    private Label lblSorry;
    private Button btExit;
    private Button btDetails;
    private Button btSend;
    private TextBox tbExceptionText;
    private Button btCopyToClipboard;
    private Button btSave;

    private string errorMessage;
    private ErrorType errorType;

    private string fatalError;
    private string recoverableError;

    private string fatalButtonText;
    private string recoverableButtonText;

    #region Constructors
    /// <summary>
    /// Shows an error; a recoverable one lets the program go on, a fatal one exits it.
    /// </summary>
    public ShowErrorForm(Exception exception, ErrorType errorType)
    {
        this.errorType = errorType;
        this.errorMessage = exception.ToString();
        RecoverableException recoverableException = exception as RecoverableException;

        // The log is appended only when its file exists; File.Exists returns false for a null
        // path, so a missing LogFile just skips this.
        if (recoverableException != null && File.Exists(recoverableException.LogFile))
        {
            this.errorMessage += Environment.NewLine + Environment.NewLine + recoverableException.LogFile + ":" + Environment.NewLine
                + File.ReadAllText(recoverableException.LogFile);
        }

        this.fatalError = "Sorry, an error has occurred and the program has to close.";
        this.recoverableError = "Sorry, an error has occurred. The program can go on.";
        this.fatalButtonText = "Exit";
        this.recoverableButtonText = "Continue";
        this.lblSorry = new Label { Location = new Point(12, 12), Size = new Size(456, 36) };
        // The label shows only the short Message; the full ToString text stays in the details box.
        this.lblSorry.Text = (errorType == ErrorType.Fatal ? this.fatalError : this.recoverableError) + Environment.NewLine + exception.Message;
        this.btDetails = new Button { Text = "Details", Location = new Point(12, 56) };
        this.btCopyToClipboard = new Button { Text = "Copy", Location = new Point(93, 56) };
        this.btSave = new Button { Text = "Save...", Location = new Point(174, 56) };
        this.btSend = new Button { Text = "Send", Location = new Point(255, 56) };
        this.btExit = new Button { Location = new Point(393, 56) };
        this.btExit.Text = errorType == ErrorType.Fatal ? this.fatalButtonText : this.recoverableButtonText;
        this.tbExceptionText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = this.errorMessage, Location = new Point(12, 90), Size = new Size(456, 200) };
        // detailsCollapsed is true while hidden, so passing it shows details when collapsed and
        // hides them when shown.
        this.btDetails.Click += delegate { this.ShowDetails(this.detailsCollapsed); };
        this.btCopyToClipboard.Click += delegate { Clipboard.SetText(this.errorMessage); };
        this.btSave.Click += new EventHandler(this.btSave_Click);
        this.btSend.Click += delegate
        {
            // Uri.EscapeDataString keeps spaces, line breaks and ampersands of the subject and
            // body intact in the mailto link.
            ShellHelper.Open(this, string.Format("mailto:{0}?subject={1}&body={2}", Constants.CompanySupportMail,
                Uri.EscapeDataString(ProductConstants.ProductName + " error"), Uri.EscapeDataString(this.errorMessage)), Constants.CompanySupportMail);
        };
        this.btExit.Click += delegate
        {
            // A recoverable error only dismisses the dialog; a fatal one also exits the program.
            this.Close();

            if (this.errorType == ErrorType.Fatal)
            {
                Application.Exit();
            }
        };
        this.Controls.AddRange(new Control[] { this.lblSorry, this.btDetails, this.btCopyToClipboard, this.btSave, this.btSend, this.btExit, this.tbExceptionText });
        this.Text = ProductConstants.ProductName;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ShowDetails(false);
        HelpHelper.SetHelpTopic(this, HelpHelper.IDH_SHOW_ERROR_FORM);
    }
    #endregion

    #region Methods
    private void ShowDetails(bool show)
    {
        this.detailsCollapsed = !show;
        this.tbExceptionText.Visible = show;
        // Shown gives 480 by 302, room for the 200-high box at y 90; hidden gives 480 by 90, just
        // under the buttons at y 56.
        this.ClientSize = new Size(480, show ? 302 : 90);
    }

    private void btSave_Click(object sender, EventArgs e)
    {
        using (SaveFileDialog dialog = new SaveFileDialog { FileName = "error.txt", Filter = "Text files|*.txt" })
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllText(dialog.FileName, this.errorMessage);
            }
        }
    }
    #endregion
}
