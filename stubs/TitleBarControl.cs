// Stand-in for the TitleBarControl library (not served by any registry): a bar that shows its
// Title.
using System.Drawing;
using System.Windows.Forms;

namespace TitleBarControl
{
    public class FormTitleBarControl : Label
    {
        public FormTitleBarControl()
        {
            Dock = DockStyle.Top;
            Height = 28;
            TextAlign = ContentAlignment.MiddleLeft;
            Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
