/*
 * A typed, named module with a description and the sequence of Function entries it lists.
 */
using System.Collections.Generic;

namespace Ralsaza.Client.Model
{
    public sealed class Module
    {
        public string Type { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IEnumerable<Function> Functions { get; set; }
    }
}
