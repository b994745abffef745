namespace PririTia.cyraRa
{
    /// <summary>
    /// The Constant Contact token store AexKBX under the name the v3 accounts page and the
    /// connector's report functions use for it; every member is AexKBX's own.
    /// </summary>
    internal class Ae1x6kBk : AexKBX
    {
    }
}
