/*
 * A mutable record of one event: the lock id, a non-nullable time, the event type, its description
 * and who performed it.
 */
using System;

namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanLog
    {
        public int LockId { get; set; }
        public DateTime Time { get; set; }
        public string EventType { get; set; }
        public string EventTypeDescription { get; set; }
        public string PerformedBy { get; set; }
    }
}
