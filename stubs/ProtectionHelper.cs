// Stand-in for the licensing component, which cannot be had. It reports the program unregistered,
// refuses every registration code, and makes its hardware id from this machine.
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class ProtectionHelper
{
    #region Properties
    /// <summary>
    /// Id of this machine that a registration code is bound to.
    /// </summary>
    public string HardwareId
    {
        get
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.ProcessorCount));
            }
            string hex = BitConverter.ToString(hash, 0, 8).Replace("-", string.Empty);
            return string.Join("-", hex.Substring(0, 4), hex.Substring(4, 4), hex.Substring(8, 4), hex.Substring(12, 4));
        }
    }

    public bool IsRegistered
    {
        get { return false; }
    }

    /// <summary>
    /// Licensee name; none while unregistered.
    /// </summary>
    public string RegisteredTo
    {
        get { return null; }
    }

    /// <summary>
    /// Type of license; none while unregistered.
    /// </summary>
    public string LicenseType
    {
        get { return null; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Checks a registration code and registers the program with it; this stand-in refuses every code.
    /// </summary>
    public bool CheckRegistrationCode(string registrationCode)
    {
        return false;
    }
    #endregion
}
