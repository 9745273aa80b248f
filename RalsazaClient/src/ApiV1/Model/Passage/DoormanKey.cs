/*
 * A mutable description of one key: its id, type, name, Code, an optional start and end, and two
 * permission flags.
 */
using System;
using System.Collections.Generic;
using Ralsaza.Client.Model;

namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanKey
    {
        public int Id { get; set; }
        public KeyType Type { get; set; }
        public string Name { get; set; }
        public Code Code { get; set; }
        /// <summary>
        /// Both bounds are nullable, so either one may be absent.
        /// </summary>
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public bool AllowLogging { get; set; }
        public bool AllowCodeInEntrance { get; set; }
        /// <summary>
        /// Active and inactive locks are kept as two separate DoormanLock sequences, and each stays
        /// null until it is set.
        /// </summary>
        public IEnumerable<DoormanLock> ActiveLocks { get; set; }
        public IEnumerable<DoormanLock> InactiveLocks { get; set; }
    }
}
