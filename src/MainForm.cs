using System.Windows.Forms;

namespace FPClient
{
    /// <summary>
    /// The main screen: reaches the clock when it opens and shows whether it did.
    /// </summary>
    public class MainForm : Form
    {
        public MainForm()
        {
            Text = "FPClient";
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = Program.gConnRec.Connect() });
        }
    }
}
