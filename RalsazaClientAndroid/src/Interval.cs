using System;

namespace Ralsaza.Client.Android
{
    /// <summary>
    /// The time a key or code is valid; a null side is open.
    /// </summary>
    public sealed class Interval
    {
        private readonly DateTime? _from;
        private readonly DateTime? _to;

        public Interval(DateTime? from, DateTime? to)
        {
            _from = from;
            _to = to;
        }

        public DateTime? From
        {
            get { return _from; }
        }

        public DateTime? To
        {
            get { return _to; }
        }

        /// <summary>
        /// For example "From: 2026-12-18 08:00  To: -", in local time.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1}  {2}: {3}", Strings.From, Format(_from), Strings.To, Format(_to));
        }

        private static string Format(DateTime? time)
        {
            return time.HasValue ? time.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm") : "-";
        }
    }
}
