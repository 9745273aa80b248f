/*
 * A battery level as text plus a critical flag; Lockstatus reads only IsCritical.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanBatteryStatus
    {
        public string BatteryLevel { get; set; }
        public bool IsCritical { get; set; }
    }
}
