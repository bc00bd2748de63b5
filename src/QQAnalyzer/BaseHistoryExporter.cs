using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QQAnalyzer
{
	internal abstract partial class BaseHistoryExporter : IHistoryExporter, IObservableProgress
	{
		#region Event handlers...
		public event OnProgress Progress;
		public event OnTaskCompleted TaskCompleted;
		#endregion

		#region Protected...
		protected string TargetFolder
		{
			get 
			{
				return this.targetFolder;
			}
			set
			{
				if (Directory.Exists(value))
				{
					this.targetFolder = value;
				}
				else
				{
					throw new ArgumentException(string.Format("Folder '{0}' doesn't exist!", value));
				}
			}
		}

		protected System.Collections.Generic.IEnumerable<KeyAbstraction> keyAbstractionsToGenerate = null;
		protected TaskLogger logger = null;

		/// <summary>
		/// Sets and gets main generated file value 
		/// If we have generated many files, we should tell user what file's exactly the most important.
		/// E.g. Suppose we have generated 4 HTML files. Usually user is interested in index.htm, and we should
		/// tell him where is this file's located. For XML: if we export to one file, main file is XML, if 
		/// one file per contatc is used - main file is some contact file and not the root XML itself.
		/// </summary>
		private string mainGeneratedFile = null;
		#endregion

		#region Privates...
		protected ExportHistoryOptions exportHistoryOptions = null;

		private string targetFolder = null;
		#endregion

		#region Public...
		#region Methods...

		#region string MainGeneratedFile
		/// <summary>
		/// Gets main generated file value.
		/// </summary>
		public string MainGeneratedFile
		{
			get { return this.mainGeneratedFile; }
		}
		#endregion
		#endregion
		#endregion

		#region Inner Logic...
		#region Methods...

		protected abstract void GenerateHeader(StreamWriter writer, Profile profile);

		protected abstract void GenerateContactHeader(StreamWriter writer, Contact contact);

		protected abstract void GenerateMessage(StreamWriter writer, Message message);

		#region string DefaultExtension
		protected abstract string DefaultExtension
		{ 
			get; 
		}
		#endregion
		#endregion
		#endregion
	}
}
