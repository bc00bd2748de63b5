/*
 * Lists the messengers the program can analyze and builds an analyzer for each. Messengers yields
 * the array in its fixed order, and GetAnalyzer maps a messenger to a new analyzer through a
 * switch. The array and the switch cover the same eighteen messengers, so adding one needs both an
 * entry and a case.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Static class containig information about instant messengers that program able to process.
/// </summary>    
internal static class SupportedIms
{
    #region Fields
    /// <summary>
    /// This order is the order in which Messengers yields them; any messenger left out here reaches
    /// the default case of GetAnalyzer.
    /// </summary>
    private static Messenger[] supportedMessengers =
    {
        Messenger.Aim,
        Messenger.Digsby,
        Messenger.Hello,
        Messenger.Virtus,
        Messenger.QQ,
        Messenger.QipInfium,
        Messenger.IcqLite,
        Messenger.Icq4_5,
        Messenger.Icq6,
        Messenger.SkypeChatSyncAnalyzer,
        Messenger.Pidgin,
        Messenger.Qip,
        Messenger.Trillian,
        Messenger.Sim,
        Messenger.IcqOld,
        Messenger.Icq2003b,
        Messenger.AndRq,
        Messenger.Yahoo
    };
    #endregion

    #region Properties
    public static IEnumerable<Messenger> Messengers
    {
        // Returns the one static array, so every call sees the same order.
        get { return supportedMessengers; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Creates the analyzer of a supported messenger.
    /// </summary>
    public static ImAnalyzer GetAnalyzer(Messenger messenger)
    {
        // Each call builds a new analyzer, so callers never share one instance.
        switch (messenger)
        {
            case Messenger.Aim:
                return new AimAnalyzer();
            case Messenger.Digsby:
                return new DigsbyAnalyzer();
            case Messenger.Hello:
                return new HelloAnalyzer();
            case Messenger.Virtus:
                return new VirtusAnalyzer();
            case Messenger.QQ:
                return new QQAnalyzer.QQAnalyzer();
            case Messenger.QipInfium:
                return new QipInfiumAnalyzer();
            case Messenger.IcqLite:
                // IcqLite is served by Icq6LiteAnalyzer.
                return new Icq6LiteAnalyzer();
            case Messenger.Icq4_5:
                return new Icq4_5Analyzer();
            case Messenger.Icq6:
                return new Icq6Analyzer();
            case Messenger.SkypeChatSyncAnalyzer:
                return new SkypeChatSyncAnalyzer();
            case Messenger.Pidgin:
                return new PidginAnalyzer();
            case Messenger.Qip:
                return new QipAnalyzer();
            case Messenger.Trillian:
                return new TrillianAnalyzer();
            case Messenger.Sim:
                return new SimAnalyzer();
            case Messenger.IcqOld:
                return new OldIcqAnalyzer();
            case Messenger.Icq2003b:
                return new Icq2003bAnalyzer();
            case Messenger.AndRq:
                return new AndRqAnalyzer();
            case Messenger.Yahoo:
                return new YahooAnalyzer();
            default:
                // Any messenger outside the eighteen cases throws ArgumentException naming the
                // value.
                throw new ArgumentException(string.Format("Messenger {0} is not supported.", messenger));
        }
    }
    #endregion
}
