using System.Windows.Forms;
using FPClient;

namespace FPReader
{
    /// <summary>
    /// The reader screen: reaches the clock when it opens and shows whether it did.
    /// </summary>
    public class FormReader : Form
    {
        public FormReader()
        {
            Text = "FPReader";
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = Program.gConnRec.Connect() });
        }
    }
}
