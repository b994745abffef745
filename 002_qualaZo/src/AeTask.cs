namespace qualaZo
{
  class AeTask
  {
    /// <summary>
    /// Stores arguments unchecked, exl into Exe; properties stay writable after construction.
    /// </summary>
    internal AeTask(
        string name,
        string exl,
        string args,
        string pw,
        string schedule
        )
    {
      Name = name;
      Exe = exl;
      Args = args;
      PW = pw;
      Schedule = schedule;
    }

    internal string Name { get; set; }
    internal string Exe { get; set; }
    internal string Args { get; set; }
    internal string PW { get; set; }
    internal string Schedule { get; set; }
  }

}
