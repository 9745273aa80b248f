/*
 * One option of a DoormanSetting: a name, an update URL string and a selected flag.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanSettingValue
    {
        public string Name { get; set; }
        public string UpdateUrl { get; set; }
        public bool IsSelected { get; set; }
    }
}
