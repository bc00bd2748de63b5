using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace QQAnalyzer.Friend_Sharp
{
    public class Sharp
    {
        [XmlElement("user")]
        public List<global::QQAnalyzer.Friend> FriendList;
    }
}
