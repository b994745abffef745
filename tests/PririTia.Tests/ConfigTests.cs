using System.Reflection;
using PririTia;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The configuration core of the WinForms editors: ConfigParser's aggregate (private, as no
    /// dispatcher in the source calls ConfigParser's steps, so it is reached by name).
    /// ConfigParser's steps and SheetIndexer read their keys from AnalyticsPanel.Messages, a
    /// member of a WinForms control, so they do not run here.
    /// </summary>
    public class ConfigTests
    {
        private static double? Summarize(ConfigParser.ColumnKind kind, params double?[] values)
        {
            MethodInfo summarize = typeof(ConfigParser).GetMethod("Summarize", BindingFlags.NonPublic | BindingFlags.Static);
            return (double?)summarize.Invoke(null, new object[] { kind, values.ToList() });
        }

        [Fact]
        public void Summarize_CombinesTheValuesThatAreSet()
        {
            // Sum, average, count, distinct count, minimum and maximum, nulls ignored by each.
            Assert.Equal(6d, Summarize(ConfigParser.ColumnKind.Option10, 1, null, 2, 3));
            Assert.Equal(2d, Summarize(ConfigParser.ColumnKind.Option11, 1, null, 2, 3));
            Assert.Equal(3d, Summarize(ConfigParser.ColumnKind.Option12, 1, null, 2, 3));
            Assert.Equal(2d, Summarize(ConfigParser.ColumnKind.Option13, 1, 1, null, 2));
            Assert.Equal(1d, Summarize(ConfigParser.ColumnKind.Option15, 3, null, 1, 2));
            Assert.Equal(3d, Summarize(ConfigParser.ColumnKind.Option16, 3, null, 1, 2));
        }

        [Fact]
        public void Summarize_WithoutValues_CountsZeroAndGivesNoTotal()
        {
            Assert.Equal(0d, Summarize(ConfigParser.ColumnKind.Option12, null, null));
            Assert.Null(Summarize(ConfigParser.ColumnKind.Option10, null, null));
            Assert.Null(Summarize(ConfigParser.ColumnKind.Option11));
            // A kind that is no aggregate gives nothing.
            Assert.Null(Summarize(ConfigParser.ColumnKind.Option1, 1, 2));
        }
    }
}
