using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QQAnalyzer
{
	/// <summary>
	/// Comma separated values: a row of column names, then a row per message, every value in quotes.
	/// </summary>
	internal sealed partial class CsvExporter : BaseHistoryExporter
	{
		#region Constants...
		private const string contactUin = "UIN or SN";
		private const string date = "Date";
		private const string direction = "Direction";
		private const string message = "Message";

		private const string directionIn = "in";
		private const string directionOut = "out";
		#endregion

		#region Interfaces implementations...

		#region BaseHistoryExporter Members...

		protected override void GenerateHeader(StreamWriter writer, Profile profile)
		{
			this.WriteRow(writer, CsvExporter.contactUin, CsvExporter.date, CsvExporter.direction, CsvExporter.message);
		}

		protected override void GenerateContactHeader(StreamWriter writer, Contact contact)
		{
		}

		protected override void GenerateMessage(StreamWriter writer, Message message)
		{
			this.WriteRow(writer, this.currentContact.Uin, this.FormatTime(message.DateTime), message.Sent ? CsvExporter.directionOut : CsvExporter.directionIn, message.Text);
		}

		#region string DefaultExtension
		protected override string DefaultExtension
		{
			get { return "csv"; }
		}
		#endregion
		#endregion
		#endregion

		#region Inner logic...
		private void WriteRow(StreamWriter writer, params string[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = "\"" + (values[i] ?? string.Empty).Replace("\"", "\"\"") + "\"";
			}

			writer.WriteLine(string.Join(",", values));
		}
		#endregion
	}
}
