/*
 * Byte-backed kinds of key: plain keys, codes, service keys, unblockable keys and spare keys.
 */
namespace Ralsaza.Client.Model
{
    public enum KeyType : byte
    {
        Key,
        Code,
        ServiceKey,
        UnblockableKey,
        SpareKey
    }
}
