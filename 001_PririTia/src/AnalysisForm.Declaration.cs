using System.Windows.Forms;

namespace PririTia
{

internal partial class AnalysisForm : Form
{
}
}
