/*
 * Read-only holder for the chosen kind of time period and its start and end times. It exposes only
 * getters, so the values are fixed by whatever builds the object. Nothing here checks that From
 * comes before To.
 */
namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    /// <summary>
    /// Object container for time period options.
    /// </summary>
    public sealed class TimePeriodOptions
    {
        /// <summary>
        /// Time period defined.
        /// </summary>
        private TimePeriod timePeriod;

        /// <summary>
        /// Start time.
        /// </summary>
        private DateTime from;

        /// <summary>
        /// End time.
        /// </summary>
        private DateTime to;

        /// <summary>
        /// Initializes a new instance of the TimePeriodOptions class.
        /// </summary>
        /// <param name="timePeriod">Time period defined.</param>
        /// <param name="from">Start time.</param>
        /// <param name="to">End time.</param>
        public TimePeriodOptions(TimePeriod timePeriod, DateTime from, DateTime to)
        {
            this.timePeriod = timePeriod;
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Gets the time period defined.
        /// </summary>
        public TimePeriod TimePeriod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return timePeriod;
            }
        }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        public DateTime From
        {
            // From and To default to DateTime.MinValue if they are never assigned, and they are
            // returned as stored, with no time-zone conversion.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return from;
            }
        }

        /// <summary>
        /// Gets the end time.
        /// </summary>
        public DateTime To
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return to;
            }
        }
    }
}
