using System.Windows.Forms;

namespace FENVILIN.Spricer.GUI
{
    /// <summary>
    /// A small window that shows a message and the progress of a long job.
    /// </summary>
    public partial class LoadingForm : Form
    {
        public LoadingForm(string message, string title)
        {
            InitializeComponent();
            label1.Text = message;
            Text = title;
        }
    }
}
