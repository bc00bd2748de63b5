using System.Windows.Forms;

internal sealed class WelcomeForm : Form
{
    private string welcomeText;
    private System.ComponentModel.IContainer components;
    private Label label1;
    private Button btOK;
    private TextBox tbWelcomeText;
}
