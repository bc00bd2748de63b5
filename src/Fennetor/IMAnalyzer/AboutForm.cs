namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    /// <summary>
    /// About form.
    /// </summary>
    public class AboutForm : Form
    {
        /// <summary>
        /// Licensee name.
        /// </summary>
        private string name;

        /// <summary>
        /// Type of license.
        /// </summary>
        private string licenceType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// OK button.
        /// </summary>
        private Button btOK;

        /// <summary>
        /// Product name label.
        /// </summary>
        private Label lblProductName;

        /// <summary>
        /// Site link label.
        /// </summary>
        private LinkLabel linkLabel1;

        /// <summary>
        /// Copyright warning label.
        /// </summary>
        private Label lblCopyrightWarning;

        /// <summary>
        /// Copyright label.
        /// </summary>
        private Label lblCopyright;

        /// <summary>
        /// Registration information group.
        /// </summary>
        private GroupBox gbRegistration;

        /// <summary>
        /// License type label.
        /// </summary>
        private Label lblLicenseType;

        /// <summary>
        /// Registered to label.
        /// </summary>
        private Label lblRegisteredTo;

        /// <summary>
        /// Build number label.
        /// </summary>
        private Label lblBuildNumber;

        /// <summary>
        /// Initializes a new instance of the AboutForm class.
        /// </summary>
        /// <param name="protectionHelper">Registration information.</param>
        internal AboutForm(ProtectionHelper protectionHelper)
        {
            name = protectionHelper.RegisteredTo;
            licenceType = protectionHelper.LicenseType;
            lblProductName = new Label { Text = ProductConstants.ProductName + " " + ProductConstants.VersionNumber, Location = new Point(12, 12), AutoSize = true };
            lblBuildNumber = new Label { Text = "Build " + typeof(AboutForm).Assembly.GetName().Version, Location = new Point(12, 34), AutoSize = true };
            linkLabel1 = new LinkLabel { Text = Constants.CompanySite, Location = new Point(12, 56), AutoSize = true };
            gbRegistration = new GroupBox { Text = "Registration", Location = new Point(12, 82), Size = new Size(336, 70) };
            lblRegisteredTo = new Label { Text = "Registered to: " + (name ?? "unregistered copy"), Location = new Point(10, 20), AutoSize = true };
            lblLicenseType = new Label { Text = "License type: " + (licenceType ?? "none"), Location = new Point(10, 42), AutoSize = true };
            lblCopyright = new Label { Text = "Copyright (c) " + ProductConstants.CompanyName, Location = new Point(12, 162), AutoSize = true };
            lblCopyrightWarning = new Label { Text = "This program is protected by copyright law and international treaties.", Location = new Point(12, 184), Size = new Size(336, 32) };
            btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 222) };
            gbRegistration.Controls.AddRange(new Control[] { lblRegisteredTo, lblLicenseType });
            linkLabel1.LinkClicked += delegate { ShellHelper.Open(this, Constants.CompanySite, Constants.CompanySite); };
            Controls.AddRange(new Control[] { lblProductName, lblBuildNumber, linkLabel1, gbRegistration, lblCopyright, lblCopyrightWarning, btOK });
            Text = "About " + ProductConstants.ProductName;
            ClientSize = new Size(360, 256);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = CancelButton = btOK;
        }
    }
}
