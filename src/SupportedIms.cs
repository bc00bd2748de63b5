using System;
using System.Collections.Generic;

/// <summary>
/// Static class containig information about instant messengers that program able to process.
/// </summary>    
internal static class SupportedIms
{
    #region Fields
    private static Messenger[] supportedMessengers =
    {
        Messenger.Aim,
        Messenger.Digsby,
        Messenger.Hello,
        Messenger.IcqOld,
        Messenger.Icq2003b,
        Messenger.AndRq,
        Messenger.Yahoo
    };
    #endregion

    #region Properties
    public static IEnumerable<Messenger> Messengers
    {
        get { return supportedMessengers; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Creates the analyzer of a supported messenger.
    /// </summary>
    public static ImAnalyzer GetAnalyzer(Messenger messenger)
    {
        switch (messenger)
        {
            case Messenger.Aim:
                return new AimAnalyzer();
            case Messenger.Digsby:
                return new DigsbyAnalyzer();
            case Messenger.Hello:
                return new HelloAnalyzer();
            case Messenger.IcqOld:
                return new OldIcqAnalyzer();
            case Messenger.Icq2003b:
                return new Icq2003bAnalyzer();
            case Messenger.AndRq:
                return new AndRqAnalyzer();
            case Messenger.Yahoo:
                return new YahooAnalyzer();
            default:
                throw new ArgumentException(string.Format("Messenger {0} is not supported.", messenger));
        }
    }
    #endregion
}
