using System.Xml.Serialization;

namespace QQAnalyzer
{
    public class Friend
    {
        [XmlAttribute("uid")]
        public string Uid;

        [XmlAttribute("handle")]
        public string Nick;

        [XmlAttribute("email")]
        public string Email;

        [XmlAttribute("state")]
        public string State;

        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(Nick))
                    return Nick;
                else
                    return Uid;
            }
        }
    }
}
