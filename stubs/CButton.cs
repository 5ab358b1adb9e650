// Stand-in for the CButtonLib button control (not served by any registry): a Button that raises
// ClickButtonArea when it is clicked.
using System;
using System.Windows.Forms;

namespace CButtonLib
{
    public class CButton : Button
    {
        public delegate void ClickButtonAreaEventHandler(object sender, MouseEventArgs e);

        public event ClickButtonAreaEventHandler ClickButtonArea;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ClickButtonArea?.Invoke(this, e as MouseEventArgs ?? new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }
    }
}
