/*
 * Names a lock by Id and Name and carries four URL strings for its status, battery status,
 * settings and events.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanLock
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string StatusUrl { get; set; }
        public string BatteryStatusUrl { get; set; }
        public string SettingsUrl { get; set; }
        public string EventsUrl { get; set; }
    }
}
