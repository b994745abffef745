/*
 * Plain data classes: a schema holds an id, a title, two string fields and a dictionary of
 * AeElement values keyed by string.
 */
using System.Collections.Generic;

namespace PririTia
{
    public class AeSchema
    {      
        public string id { get; set; }
        public string title { get; set; }
        public string Ae7vbWJ { get; set; }

        
        public string Aevq0kV { get; set; }

        /// <summary>
        /// Initialised here, so a newly constructed schema starts with an empty, non-null
        /// dictionary.
        /// </summary>
        public Dictionary<string, AeElement> Aev0y5w7y { get; set; } = new Dictionary<string, AeElement>();
    }

    public class AeElement
    {
        public string Ae0vkb9x { get; set; }
        public string title { get; set; }
        public string Aev2bkV { get; set; }
        public int AevZwx { get; set; }
        public int AexyG0w { get; set; }
    }
}
