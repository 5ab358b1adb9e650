// Stand-in for the xDialog message box library (not served by any registry): the called members,
// with Windows Forms' MessageBox doing the work.
using System.Windows.Forms;

namespace xDialog
{
    public static class MsgBox
    {
        public enum Buttons { OK, YesNo }
        public enum Icon { None }
        public enum AnimateStyle { FadeIn }

        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, Buttons buttons, Icon icon, AnimateStyle style = AnimateStyle.FadeIn)
        {
            return MessageBox.Show(text, caption, buttons == Buttons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK);
        }
    }
}
