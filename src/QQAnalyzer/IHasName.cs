using System.Xml.Serialization;

namespace QQAnalyzer
{
	public interface IHasName
	{
		string IconName
		{ get; }
	}
}
