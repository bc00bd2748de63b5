namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// QQ friends list.
    /// </summary>
    [XmlRoot("friends")]
    public class FriendsList
    {
        /// <summary>
        /// Array of friends.
        /// </summary>
        [XmlElement("friend")]
        public Friend[] Friends;
    }
}
