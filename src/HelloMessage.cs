/*
 * A Message that also carries an image's bytes.
 */
using IM_Analyzer.Analyzers;

internal class HelloMessage : Message
{
    #region Fields
    private byte[] image;
    #endregion

    #region Properties
    public byte[] Image { get; }
    #endregion
}
