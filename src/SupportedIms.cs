/// <summary>
/// Static class containig information about instant messengers that program able to process.
/// </summary>    
internal static class SupportedIms
{
    private static Messenger[] supportedMessengers;
}
