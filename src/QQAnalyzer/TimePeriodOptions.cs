using System;

namespace QQAnalyzer
{
	public sealed class TimePeriodOptions
	{
		private DateTime	dateTimeMin = DateTime.Now;
		private DateTime	dateTimeMax = DateTime.Now;
		private uint		minMessageLength = uint.MinValue;
		private bool		notIncludeNotSentMessages = false;
		private bool		calculateAnalyticsData = false;

		#region bool CalculateAnalyticsData
		public bool CalculateAnalyticsDataForTimePeriod
		{
			get { return this.calculateAnalyticsData; }
			set { this.calculateAnalyticsData = value; }
		}
		#endregion

		public TimePeriodOptions(uint min, uint max, uint option)
		{
			this.minMessageLength = min;
			this.minMessageLength = max;
			this.minMessageLength = option;
		}

		#region Properties...

		#region DateTime DateTimeMin
		public DateTime DateTimeMin
		{
			get { return this.dateTimeMin; }
		}
		#endregion

		#region DateTime DateTimeMax
		public DateTime DateTimeMax
		{
			get { return this.dateTimeMax; }
		}
		#endregion

		#region uint MinMessageLength
		public uint MinMessageLength
		{
			get { return this.minMessageLength; }
			set { this.minMessageLength = value; }
		}
		#endregion

		#region bool NotIncludeNotSentMessages
		public bool NotIncludeNotSentMessages
		{
			get { return this.notIncludeNotSentMessages; }
			set { this.notIncludeNotSentMessages = value; }
		}
		#endregion

		public bool NoDataLimits
		{
			get
			{
				return (this.dateTimeMin == DateTime.MinValue) && 
					(this.dateTimeMax == DateTime.MaxValue) && 
					(0 == this.MinMessageLength) &&
					!this.notIncludeNotSentMessages &&
					!this.calculateAnalyticsData;
			}
		}
		#endregion
	}
} 
