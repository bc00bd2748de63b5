/*
 * Read-only data of one Skype call: time, direction, user and display names, duration and a
 * MagicNumbers string, with private byte-array indicator fields.
 */
using System;

internal sealed class SkypeCall
{
    public readonly DateTime Time;
    public readonly bool Outgoing;
    public readonly string UserName;
    public readonly string DisplayName;
    public readonly uint Duration;

    public readonly string MagicNumbers;

    private byte[] timeIndicator;
    private byte[] userNameIndicator;
    private byte[] displayNameIndicator;
    private byte[] directionIndicator;
    private byte[] durationIndicator;
    private byte[] magicNumberIndicator;

    private int directionOutgoing;
}
