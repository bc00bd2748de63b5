/*
 * Read-only data of one Skype call member: direction, user and display names, duration in a uint
 * and a MagicNumbers string, with private byte-array indicator fields and an int
 * directionOutgoing.
 */
namespace MessengerInterfaces
{
    internal sealed class SkypeCallMember
    {
        public readonly bool Outgoing;
        public readonly string UserName;
        public readonly string DisplayName;
        public readonly uint Duration;

        public readonly string MagicNumbers;

        private byte[] userNameIndicator;
        private byte[] displayNameIndicator;
        private byte[] durationIndicator;
        private byte[] directionIndicator;
        private byte[] magicNumberIndicator;

        private int directionOutgoing;
    }
}
