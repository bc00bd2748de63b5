/// <summary>
/// Holds only static arrays of strings, bytes, offsets and keys, plus a root offset.
/// </summary>
internal class EncryptedStringManager
{
    private static string[] strings;
    private static byte[] data;
    private static int[] offsets;
    private static int rootOffset;
    private static uint[] key;
    private static uint[] compressed;
}
