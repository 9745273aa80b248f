/*
 * An active flag plus two URL strings, one to activate and one to deactivate.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanKeyInDoormanLock
    {
        public bool IsActive { get; set; }
        public string ActivateUrl { get; set; }
        public string DeactivateUrl { get; set; }
    }
}
