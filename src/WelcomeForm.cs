/*
 * Fixed welcome dialog that introduces the product: a title label, a read-only scrolling text on
 * how profiles are found, extracted and exported, and a single OK button.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class WelcomeForm : Form
{
    private string welcomeText;
    private System.ComponentModel.IContainer components;
    private Label label1;
    private Button btOK;
    private TextBox tbWelcomeText;

    #region Constructors
    public WelcomeForm()
    {
        // string.Format puts the product name into the first sentence; the \r\n pairs give the
        // line breaks a Windows TextBox needs.
        this.welcomeText = string.Format(
            "{0} finds the profiles of the instant messengers on this computer and lists them in the tree of the main window.\r\n\r\n"
            + "Select a profile and choose History > Extract history to read its contacts and messages. "
            + "The messages can then be sorted, filtered, searched, bookmarked and exported to text, HTML, XML, CSV and ICQ 5 XML.\r\n\r\n"
            + "Profiles that are not installed can be found with File > Search IMs or opened with File > Open profile.",
            ProductConstants.ProductName);
        this.label1 = new Label { Text = "Welcome to " + ProductConstants.ProductName, Location = new Point(12, 12), AutoSize = true };
        this.tbWelcomeText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = this.welcomeText, Location = new Point(12, 36), Size = new Size(396, 130) };
        this.btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 176) };
        this.Controls.AddRange(new Control[] { this.label1, this.tbWelcomeText, this.btOK });
        this.Text = ProductConstants.ProductName;
        this.ClientSize = new Size(420, 210);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.StartPosition = FormStartPosition.CenterScreen;
        // OK is both accept and cancel button, so Enter and Escape each close the dialog with
        // DialogResult.OK.
        this.AcceptButton = this.CancelButton = this.btOK;
        // Focus starts on OK instead of inside the text box.
        this.ActiveControl = this.btOK;
    }
    #endregion
}
