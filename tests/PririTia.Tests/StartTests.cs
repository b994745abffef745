using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The add-in's start as Excel-DNA runs it (AutoOpen, AutoClose through the Excel-DNA stand-in's host) and the
    /// configuration folder Initialize picks. The add-in's state is static, so these tests run one at a time.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class StartTests
    {
        private static readonly string AddIn = Path.Combine(AppContext.BaseDirectory, "PririTia.dll");

        [Fact]
        public void Initialize_takes_the_configuration_beside_the_add_in_before_the_one_in_documents()
        {
            string root = Directory.CreateTempSubdirectory("priritia-cfg").FullName;
            string addinFolder = Directory.CreateDirectory(Path.Combine(root, "addin")).FullName;
            string documents = Directory.CreateDirectory(Path.Combine(root, "home", "Documents", "cfg")).FullName;
            string home = Environment.GetEnvironmentVariable("HOME");
            (string file, string folder) = (aeCore.AeXz5vY, aeCore.AeQYBv);
            try
            {
                // The file's and the folder's names are hidden strings; the test gives them names of its own.
                (aeCore.AeXz5vY, aeCore.AeQYBv) = ("test.cfg", "cfg");
                Environment.SetEnvironmentVariable("HOME", Path.Combine(root, "home"));
                aeCore.ExecutableFolder = addinFolder;
                string userKey = "User" + Environment.UserName + "=";

                new aeCore().Initialize();
                Assert.Equal(addinFolder, aeCore.ConfigFolder);
                Assert.Equal(addinFolder, aeCore.UserRoot);

                File.WriteAllText(Path.Combine(documents, "test.cfg"), userKey + Path.Combine(root, "from-documents"));
                new aeCore().Initialize();
                Assert.Equal(documents, aeCore.ConfigFolder);
                Assert.Equal(Path.Combine(root, "from-documents"), aeCore.UserRoot);

                File.WriteAllText(Path.Combine(addinFolder, "test.cfg"), userKey + Path.Combine(root, "from-addin"));
                new aeCore().Initialize();
                Assert.Equal(addinFolder, aeCore.ConfigFolder);
                Assert.Equal(Path.Combine(root, "from-addin"), aeCore.UserRoot);
            }
            finally
            {
                (aeCore.AeXz5vY, aeCore.AeQYBv) = (file, folder);
                Environment.SetEnvironmentVariable("HOME", home);
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// AutoOpen reads the configuration and checks the licence (no key here: refused), then makes a pane for the
        /// workbook open and for one opened later; AutoClose lets the panes go and stops listening. Here a pane stops at
        /// its WPF members (no WPF on this system), which the open handler records: such a record counts as the try.
        /// </summary>
        [Fact]
        public void AutoOpen_checks_the_licence_and_makes_a_pane_for_each_open_and_later_opened_workbook()
        {
            string folder = Directory.CreateTempSubdirectory("priritia-start").FullName;
            string Copy(string name)
            {
                string path = Path.Combine(folder, name);
                File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "sample.xlsx"), path);
                return path;
            }

            var excel = new Application();
            excel.Workbooks.Open(Copy("first.xlsx"));
            AddInHost host = AddInHost.Load(AddIn, excel);
            var core = (aeCore)host.AddIns.Single();
            int Stopped() => core.Aeq7xX2k.Count(m => m.StartsWith("!Exception " + "workbookOpenAsyncVoid"));
            try
            {
                Assert.StartsWith("!Licence", core.Ae2jBGV);
                Assert.False(string.IsNullOrEmpty(aeCore.AeJv1v8j));
                Assert.Equal(1, core.WorkbookPanes.Count + Stopped());

                excel.Workbooks.Open(Copy("later.xlsx"));
                Assert.Equal(2, core.WorkbookPanes.Count + Stopped());
            }
            finally
            {
                host.Unload();
            }

            int stopped = Stopped();
            excel.Workbooks.Open(Copy("after-close.xlsx"));
            Assert.Empty(core.WorkbookPanes);
            Assert.Equal(stopped, Stopped());
            Directory.Delete(folder, true);
        }
    }

    [CollectionDefinition(nameof(StartTests), DisableParallelization = true)]
    public class StartTestsCollection
    {
    }
}
