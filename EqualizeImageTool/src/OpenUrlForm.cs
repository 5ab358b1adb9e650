using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    public partial class OpenUrlForm : Form
    {
        public OpenUrlForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Downloads the image into the temp folder and drops it on Form1, whose drop code loads it
        /// and processes it when the "Process directly" box is ticked.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Form1 form1 = (Form1)Application.OpenForms[0];
            RadioButton rb = (RadioButton)(form1.Controls["radioButtonIta"]);
            string separator = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Separator"]) ? "/" : ConfigurationManager.AppSettings["Separator"].Trim();
            string tempDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + separator + "TorvaVikTemp";
            string tempPath = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? tempDir : ConfigurationManager.AppSettings["TempPath"].Trim();
            string file;
            try
            {
                Uri url = new Uri(textBox1.Text.Trim());
                string name = Path.GetFileName(url.LocalPath);
                file = tempPath + separator + name;
                // The drop code keeps a loaded file open, so a name already in the temp folder gets a number.
                for (int i = 1; File.Exists(file); i++)
                {
                    file = tempPath + separator + Path.GetFileNameWithoutExtension(name) + "_" + i + Path.GetExtension(name);
                }
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, file);
                }
            }
            catch (Exception)
            {
                if (rb.Checked)
                {
                    xDialog.MsgBox.Show("Impossibile scaricare l'immagine", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                }
                else
                {
                    xDialog.MsgBox.Show("Unable to download the image", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                }
                return;
            }
            // Closed before the work starts: the worker sets Application.UseWaitCursor, which walks the open forms.
            Close();
            form1.ProcDrop = checkBoxProcess.Checked;
            ((IDropTarget)form1).OnDragEnter(new DragEventArgs(new DataObject(DataFormats.FileDrop, new string[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            form1.ProcDrop = null;
        }
    }
}
