/*
 * A named setting whose Values sequence holds its DoormanSettingValue options.
 */
using System.Collections.Generic;

namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class DoormanSetting
    {
        public string Name { get; set; }
        public IEnumerable<DoormanSettingValue> Values { get; set; }
    }
}
