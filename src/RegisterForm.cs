using System.Windows.Forms;

internal sealed class RegisterForm : Form
{
    private ShowCancel showCancel;
    private ProtectionHelper protectionHelper;
    private System.ComponentModel.IContainer components;
    private Button btExit;
    private Button btOK;
    private LinkLabel linkLblNoRegistration;
    private Label lblPasteCode;
    private TextBox tbRegistrationCode;
    private Button btTakeFromClipboard;
    private Button btRunUnregistered;
    private TextBox tbHardwareID;
    private Label lblHardware;
    private Button btCopyHardwareID;

    public enum ShowCancel
    {
        ShowCancelAndUnregistred,
        ShowCancel,
        ShowExit
    }
}
