using Microsoft.Win32;
using System.Security.Principal;

namespace qualaZo
{
  class AeUser
  {
    internal string name { get; set; }
    internal string SID { get; set; }
    internal string PW { get; set; }
    internal string PWCryptKey { get; set; }
    internal string MachineInst { get; set; }
    /// <summary>
    /// Admin, Interval and Timeout stay unparsed text; all properties are null until set.
    /// </summary>
    internal string Admin { get; set; }
    internal string Interval { get; set; }
    internal string Timeout { get; set; }
  }    
}
