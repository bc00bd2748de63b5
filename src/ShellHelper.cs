using System;
using System.Diagnostics;
using System.Windows.Forms;

/// <summary>
/// Opens a web address, a mail or a file with the program that the desktop has for it.
/// </summary>
internal static class ShellHelper
{
    #region Public methods
    /// <summary>
    /// Opens the target; where nothing opens it, tells the user what could not be opened, and the program goes on.
    /// </summary>
    public static void Open(Form owner, string target, string shownTarget)
    {
        try
        {
            Process.Start(target);
        }
        catch (Exception ex)
        {
            MessageBox.Show(owner, string.Format("{0} could not be opened: {1}", shownTarget, ex.Message), owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
    #endregion
}
