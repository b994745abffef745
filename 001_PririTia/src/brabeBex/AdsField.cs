using System.Collections.Generic;

namespace PririTia.brabeBex
{
    /// <summary>
    /// One field of the Google Ads query language as the metadata service describes it (a
    /// resource, attribute, segment or metric), with the names of the fields it can be selected
    /// with. The connector fills it from the metadata response and keeps it in its resource cache
    /// file.
    /// </summary>
    internal class AdsField
    {
        internal string name;
        internal string Ae8x3vxQ;
        internal string AekVX5b;
        internal string Aevjzv;
        internal string AexXBW;

        internal bool Ae5kXYX;
        internal bool Ae6kJvZ;
        internal bool AeV4qv1x;
        internal bool AeXgq3b;

        internal List<string> AeqGVq = new List<string>();
        internal List<string> AekQkB = new List<string>();
        internal List<string> AexW1yG = new List<string>();
        internal List<string> Aevk0jy = new List<string>();
        internal List<string> AeJ3k6v4x = new List<string>();
        internal List<string> AeV2qk0b = new List<string>();
        internal List<string> AeJ9w1yJ = new List<string>();

        /// <summary>For each field of a resource, the fields that can be selected with it.</summary>
        internal Dictionary<string, List<string>> Ae2j0z5jV = new Dictionary<string, List<string>>();

        /// <summary>The child fields of a resource (the page's name for AekQkB).</summary>
        internal List<string> Ae2kwgw => AekQkB;
    }
}
