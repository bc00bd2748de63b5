/*
 * Read-only data of one Skype voicemail (time, user name, display name, file name), with a private
 * byte-array indicator field for each.
 */
using System;

namespace MessengerInterfaces
{
    internal sealed class SkypeVoicemail
    {
        public readonly DateTime Time;        
        public readonly string UserName;
        public readonly string DisplayName;        
        public readonly string FileName;        

        private byte[] timeIndicator;
        private byte[] userNameIndicator;
        private byte[] displayNameIndicator;
        private byte[] fileNameIndicator;
    }
}
