/*
 * Fixed registration dialog that shows the hardware ID and takes a pasted code, checked trimmed by
 * ProtectionHelper. The caller reads DialogResult: OK on an accepted code, Ignore from Run
 * unregistered, and Abort, or Cancel in ShowCancel mode, from the exit button.
 */
using System;
using System.Drawing;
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

    #region Constructors
    /// <summary>
    /// Registration dialog. It closes with OK once a code is accepted, with Ignore to run unregistered,
    /// with Abort to exit the program (Cancel in the ShowCancel mode).
    /// </summary>
    public RegisterForm(ProtectionHelper protectionHelper, ShowCancel showCancel)
    {
        this.protectionHelper = protectionHelper;
        this.showCancel = showCancel;
        this.InitializeComponent();
        this.tbHardwareID.Text = protectionHelper.HardwareId;
        // Run unregistered appears only in ShowCancelAndUnregistred mode.
        this.btRunUnregistered.Visible = showCancel == ShowCancel.ShowCancelAndUnregistred;
        this.btExit.Text = showCancel == ShowCancel.ShowCancel ? "Cancel" : "Exit";
        // Because btExit is also the CancelButton, Escape returns this same result.
        this.btExit.DialogResult = showCancel == ShowCancel.ShowCancel ? DialogResult.Cancel : DialogResult.Abort;
        HelpHelper.SetHelpTopic(this, HelpHelper.IDH_REGISTRATION_FORM);
    }
    #endregion

    #region Methods
    private void InitializeComponent()
    {
        this.lblHardware = new Label { Text = "Hardware ID:", Location = new Point(12, 12), AutoSize = true };
        this.tbHardwareID = new TextBox { ReadOnly = true, Location = new Point(12, 32), Width = 300 };
        this.btCopyHardwareID = new Button { Text = "Copy", Location = new Point(320, 30) };
        this.lblPasteCode = new Label { Text = "Registration code:", Location = new Point(12, 64), AutoSize = true };
        this.tbRegistrationCode = new TextBox { Multiline = true, Location = new Point(12, 84), Size = new Size(300, 60) };
        this.btTakeFromClipboard = new Button { Text = "Paste", Location = new Point(320, 82) };
        this.linkLblNoRegistration = new LinkLabel { Text = "No registration code? Get one", Location = new Point(12, 152), AutoSize = true };
        this.btOK = new Button { Text = "Register", Location = new Point(12, 184), Width = 90 };
        this.btRunUnregistered = new Button { Text = "Run unregistered", Location = new Point(110, 184), Width = 120, DialogResult = DialogResult.Ignore };
        this.btExit = new Button { Location = new Point(320, 184) };
        this.btCopyHardwareID.Click += delegate { Clipboard.SetText(this.tbHardwareID.Text); };
        this.btTakeFromClipboard.Click += delegate { this.tbRegistrationCode.Text = Clipboard.GetText(); };
        this.linkLblNoRegistration.LinkClicked += delegate { ShellHelper.Open(this, Constants.CompanySite, Constants.CompanySite); };
        this.btOK.Click += new EventHandler(this.btOK_Click);
        this.Controls.AddRange(new Control[] { this.lblHardware, this.tbHardwareID, this.btCopyHardwareID, this.lblPasteCode,
            this.tbRegistrationCode, this.btTakeFromClipboard, this.linkLblNoRegistration, this.btOK, this.btRunUnregistered, this.btExit });
        this.Text = "Registration";
        this.ClientSize = new Size(410, 220);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.MaximizeBox = this.MinimizeBox = false;
        this.AcceptButton = this.btOK;
        this.CancelButton = this.btExit;
    }

    private void btOK_Click(object sender, EventArgs e)
    {
        // Setting DialogResult closes the modal dialog; a rejected code leaves the form open for
        // another try.
        if (this.protectionHelper.CheckRegistrationCode(this.tbRegistrationCode.Text.Trim()))
        {
            this.DialogResult = DialogResult.OK;
        }
        else
        {
            MessageBox.Show(this, "The registration code is not valid for this computer.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
    #endregion
}
