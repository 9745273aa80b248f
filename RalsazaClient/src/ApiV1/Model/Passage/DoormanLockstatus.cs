/*
 * Two flags, closed and locked, which Lockstatus copies in its constructor.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanLockStatus
    {
        public bool IsClosed { get; set; }
        public bool IsLocked { get; set; }
    }
}
