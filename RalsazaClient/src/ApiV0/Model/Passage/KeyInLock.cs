/*
 * Combines a key with its state in one lock into a view, copying the id, type and name from the
 * key. It copies the activation flag and both URLs from the lock entry at construction. Afterwards
 * only IsActivated can change, and the two Can properties derive from it what a caller may do.
 */
using Ralsaza.Client.Model;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    public sealed class KeyInLock {
        private readonly int _keyId;
        private readonly KeyType _type;
        private readonly string _name;
        private readonly string _activateUrl;
        private readonly string _deactivateUrl;
        private bool _isActivated;

        public KeyInLock(DoormanKey key, DoormanKeyInDoormanLock keyInLock) {
            _keyId = key.Id;
            _type = key.Type;
            _name = key.Name;
            _isActivated = keyInLock.IsActive;
            _activateUrl = keyInLock.ActivateUrl;
            _deactivateUrl = keyInLock.DeactivateUrl;
        }

        public int KeyId {
            get { return _keyId; }
        }

        public KeyType Type {
            get { return _type; }
        }

        public string Name {
            get { return _name; }
        }

        public string ActivateUrl {
            get { return _activateUrl; }
        }

        public string DeactivateUrl {
            get { return _deactivateUrl; }
        }

        public bool IsActivated {
            get { return _isActivated; }
            set { _isActivated = value; }
        }

        /// <summary>
        /// Activation needs the key to be inactive and a non-empty activate URL. For example, an
        /// inactive key with a null URL gives false.
        /// </summary>
        public bool CanBeActivated {
            get { return !IsActivated && !string.IsNullOrEmpty(ActivateUrl); }
        }

        public bool CanBeDeactivated {
            get { return IsActivated && !string.IsNullOrEmpty(DeactivateUrl); }
        }
    }
}
