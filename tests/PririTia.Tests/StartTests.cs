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
    }

    [CollectionDefinition(nameof(StartTests), DisableParallelization = true)]
    public class StartTestsCollection
    {
    }
}
