using System.Windows.Forms;

namespace Velvotra.Veldelio.UI.Winform.Forms
{
    /// <summary>
    /// Base of the application's windows.
    /// </summary>
    public class BaseForm : Form
    {
    }
}
