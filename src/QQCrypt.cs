/// <summary>
/// State for QQ crypting: plain and output buffers, positions, padding, key and header flag.
/// </summary>
internal sealed class QQCrypt
{
    private byte[] Plain;
    private byte[] prePlain;
    private byte[] Out;
    private long Crypt;
    private long preCrypt;
    private long Pos;
    private long padding;
    private byte[] Key;
    private bool Header;
    private long contextStart;
}
