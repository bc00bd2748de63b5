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
    private ErrorType isRecoverable;

    private string fatalError;
    private string recoverableError;

    private string fatalButtonText;
    private string recoverabloButtonText;
}
