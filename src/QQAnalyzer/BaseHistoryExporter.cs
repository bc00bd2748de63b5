using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QQAnalyzer
{
	/// <summary>
	/// Writes the history of the chosen contacts of profiles into the target folder. One file: a file per
	/// profile, its header, then each contact's header and messages. Separate files: the profile's file with
	/// its header alone, and a file per contact, each a whole document with the profile's header.
	/// </summary>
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
		/// Profile and contact being written; in the header of a profile's file the contact is null.
		/// </summary>
		protected Profile currentProfile = null;
		protected Contact currentContact = null;

		/// <summary>
		/// Sets and gets main generated file value 
		/// If we have generated many files, we should tell user what file's exactly the most important.
		/// E.g. Suppose we have generated 4 HTML files. Usually user is interested in index.htm, and we should
		/// tell him where is this file's located. For XML: if we export to one file, main file is XML, if 
		/// one file per contatc is used - main file is some contact file and not the root XML itself.
		/// </summary>
		protected string mainGeneratedFile = null;
		#endregion

		#region Privates...
		protected ExportHistoryOptions exportHistoryOptions = null;

		private string targetFolder = null;
		#endregion

		#region Public...
		#region Methods...

		#region void Export
		public void Export(ExportHistoryOptions exportHistoryOptions, IEnumerable<KeyAbstraction> keyAbstractionsToGenerate, TaskLogger logger)
		{
			this.exportHistoryOptions = exportHistoryOptions;
			this.keyAbstractionsToGenerate = keyAbstractionsToGenerate;
			this.logger = logger;
			this.TargetFolder = exportHistoryOptions.TargetFolder;

			List<Profile> profiles = keyAbstractionsToGenerate.OfType<Profile>().ToList();
			int contactsCount = profiles.Sum(profile => this.GetContacts(profile).Count);
			int contactsDone = 0;

			foreach (Profile profile in profiles)
			{
				this.currentProfile = profile;
				List<Contact> contacts = this.GetContacts(profile);

				this.WriteFile(profile, null, this.SeparateFiles ? new List<Contact>() : contacts);

				foreach (Contact contact in contacts)
				{
					if (this.SeparateFiles)
					{
						this.WriteFile(profile, contact, new List<Contact> { contact });
					}

					if (this.Progress != null)
					{
						this.Progress("Export chat history", 100 * ++contactsDone / contactsCount);
					}
				}
			}
		}
		#endregion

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

		protected virtual void GenerateContactFooter(StreamWriter writer, Contact contact)
		{
		}

		protected virtual void GenerateFooter(StreamWriter writer, Profile profile)
		{
		}

		protected bool SeparateFiles
		{
			get { return this.exportHistoryOptions.HistoryGenerationType == HistoryGenerationType.SeparateFiles; }
		}

		/// <summary>
		/// Name of the file of a profile, or of one of its contacts.
		/// </summary>
		protected string GetFileName(Profile profile, Contact contact)
		{
			string name = profile.MessengerType + " " + profile.Uin + (contact == null ? string.Empty : " " + contact.Id);
			return string.Join("_", name.Split(Path.GetInvalidFileNameChars())) + "." + this.DefaultExtension;
		}

		/// <summary>
		/// Contacts of the profile that the chosen contacts options take: all, those with messages in the time period, or the selected ones.
		/// </summary>
		protected List<Contact> GetContacts(Profile profile)
		{
			IList<Contact> contacts;
			ChosenContactsOptions options = this.exportHistoryOptions.ChosenContactsOptions;

			if (!HistoryManager.Instance.ProfileContacts.TryGetValue(profile.Guid, out contacts))
			{
				return new List<Contact>();
			}

			return contacts.Where(contact => options == null || options.GenerationType == ContactsGenerationType.All
				|| (options.GenerationType == ContactsGenerationType.HavingHistory && this.GetMessages(contact).Count > 0)
				|| (options.GenerationType == ContactsGenerationType.Selected && options.ChosenContacts.Contains(contact.Guid))).ToList();
		}

		/// <summary>
		/// Messages of the contact in the time period, sorted by time.
		/// </summary>
		protected List<Message> GetMessages(Contact contact)
		{
			IEnumerable<Message> messages = HistoryManager.Instance.ContactHistory[contact.Guid].Where(message => this.IsInTimePeriod(message.DateTime));
			return (this.exportHistoryOptions.SortAscending ? messages.OrderBy(message => message.DateTime) : messages.OrderByDescending(message => message.DateTime)).ToList();
		}

		/// <summary>
		/// Time with the hours to add, in the time format.
		/// </summary>
		protected string FormatTime(DateTime dateTime)
		{
			return dateTime.AddHours(this.exportHistoryOptions.HoursToAdd).ToString(this.exportHistoryOptions.TimeFormat);
		}

		private bool IsInTimePeriod(DateTime dateTime)
		{
			Fennetor.IMAnalyzer.TimePeriodOptions period = this.exportHistoryOptions.TimePeriodOptions;

			switch (period == null ? TimePeriod.AllHistory : period.TimePeriod)
			{
				case TimePeriod.LastYear:
					return dateTime >= DateTime.Now.AddYears(-1);
				case TimePeriod.LastMonth:
					return dateTime >= DateTime.Now.AddMonths(-1);
				case TimePeriod.LastWeek:
					return dateTime >= DateTime.Now.AddDays(-7);
				case TimePeriod.LastDay:
					return dateTime >= DateTime.Now.AddDays(-1);
				case TimePeriod.SelectedDates:
					return dateTime >= period.From.Date && dateTime < period.To.Date.AddDays(1);
				default:
					return true;
			}
		}

		/// <summary>
		/// Writes the file of the profile, or of its contact, with the given contacts' messages.
		/// </summary>
		private void WriteFile(Profile profile, Contact contact, List<Contact> contacts)
		{
			string path = Path.Combine(this.TargetFolder, this.GetFileName(profile, contact));
			this.currentContact = contact;
			this.logger.Write("Info", string.Format("Writing '{0}'.", path));

			using (StreamWriter writer = new StreamWriter(path, false, this.exportHistoryOptions.TargetEncoding))
			{
				this.GenerateHeader(writer, profile);

				foreach (Contact contactToWrite in contacts)
				{
					this.currentContact = contactToWrite;
					this.GenerateContactHeader(writer, contactToWrite);

					foreach (Message message in this.GetMessages(contactToWrite))
					{
						this.GenerateMessage(writer, message);
					}

					this.GenerateContactFooter(writer, contactToWrite);
				}

				this.GenerateFooter(writer, profile);
			}

			if (this.mainGeneratedFile == null && (contact != null || !this.SeparateFiles))
			{
				this.mainGeneratedFile = path;
			}
		}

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
