/*
 * Merges a DoormanLockStatus and a DoormanBatteryStatus into one snapshot for a lock id. The
 * internal constructor fixes the id, closed and critical-battery values as readonly fields. Only
 * IsLocked stays writable afterwards.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class Lockstatus
    {
        readonly int _id;
        readonly bool _isClosed;
        readonly bool _batteryLevelIsCritical;

        bool _isLocked;

        /// <summary>
        /// Both status arguments must be non-null, because their members are read directly. Only
        /// IsCritical is taken from the battery status.
        /// </summary>
        internal Lockstatus(int id, DoormanLockStatus lockstatus, DoormanBatteryStatus batterystatus)
        {
            this._id = id;
            this._isClosed = lockstatus.IsClosed;
            this._isLocked = lockstatus.IsLocked;
            this._batteryLevelIsCritical = batterystatus.IsCritical;
        }

        public int Id
        {
            get { return _id; }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            // Setting this changes only this snapshot, not the DoormanLockStatus it was copied
            // from.
            set { _isLocked = value; }
        }

        public bool BatteryLevelIsCritical
        {
            get { return _batteryLevelIsCritical; }
        }
    }
}
