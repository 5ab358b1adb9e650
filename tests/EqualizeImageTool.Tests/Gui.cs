/*
 * Runs Form1 inside the test process and drives it through reflection. The constructor sets up the
 * working folder, PATH, settings file and culture, then starts a WinForms timer whose Answer
 * handler checks the open forms every 100 ms. Answer dismisses message boxes and hands other
 * dialogs to OnDialog. Everything runs on the test's thread, so the form and the timer move on
 * only while Pump, Click or a modal loop processes messages. The assembly attribute turns off
 * parallel tests, because the harness changes state shared across the process and the disk:
 * current directory, PATH, culture, the temp folder and the settings file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EqualizeImageTool.Tests
{
    /// <summary>
    /// Form1 built and shown as the program does, on the test's thread, run from out/ with the
    /// temp folder $HOME/TorvaVikTemp. Message boxes are answered as a user would (No to the Play
    /// Store question, OK otherwise) and their texts kept; other dialogs are handed to OnDialog.
    /// </summary>
    public sealed class Gui : IDisposable
    {
        public static readonly string Root = FindRoot();
        public static readonly string Out = Path.Combine(Root, "out");
        public static readonly string TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TorvaVikTemp";
        public static readonly string SettingsFile = TempFolder + "/TorvavikSettingsDefinitiveVersion.ini";

        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// A one-shot action for the next dialog that is not a message box. Answer clears it before
        /// running it.
        /// </summary>
        public Action<Form> OnDialog;
        /// <summary>
        /// Text of the message box button to press; when no button has this text, the first button
        /// is pressed.
        /// </summary>
        public string YesNoAnswer = "No";
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// Guards against re-entry: PerformClick, or an OnDialog action that pumps, dispatches
        /// messages, so the timer can tick again while Answer is still running.
        /// </summary>
        private bool busy;

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries until it finds the solution file. The walk stops
            // only there, or with an exception once it passes the filesystem root.
            while (!File.Exists(Path.Combine(dir, "Torvavik.slnx")))
            {
                // TrimEnd is needed because BaseDirectory ends with a slash, and
                // GetDirectoryName("/a/b/") returns "/a/b" itself rather than its parent.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <summary>
        /// Starts the window with the given culture and settings line (proc=0 unless asked).
        /// </summary>
        public Gui(string culture = "en-US", string settings = "proc=0")
        {
            // The program finds its helper folders, such as equalizer/, relative to the working
            // folder.
            Environment.CurrentDirectory = Out;
            // Puts stubs/desktop first on PATH, so commands the program starts are found there
            // before the system's.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "desktop") + ":" + Environment.GetEnvironmentVariable("PATH"));
            Directory.CreateDirectory(TempFolder);
            // With null, the existing settings file is left as it is, so a test that deleted it
            // sees the program write its defaults.
            if (settings != null)
            {
                File.WriteAllText(SettingsFile, settings + "\n");
            }
            // The culture is set before Form1 is built, because the form picks its language from
            // it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            // The timer starts before the form is created, so message boxes shown during startup
            // are answered by ticks dispatched inside their own modal loops.
            timer.Tick += Answer;
            timer.Start();
            Form = new Form1();
            Form.Show();
            // The form counts as shown only once its Opacity reaches 1.
            Pump(() => Form.Opacity >= 1);
        }

        private void Answer(object sender, EventArgs e)
        {
            if (busy)
            {
                return;
            }
            busy = true;
            // Takes a snapshot with ToList, because pressing a button closes a form and changes
            // OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                // A form is treated as a message box if it has a private msgbox_text field; its
                // text is kept in Messages.
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(open));
                    Button button = open.Controls.OfType<Button>().FirstOrDefault(b => b.Text == YesNoAnswer) ?? open.Controls.OfType<Button>().First();
                    button.PerformClick();
                }
                else if (open != Form && open.Visible && OnDialog != null)
                {
                    // Cleared before the call, so a dialog that stays open, or a tick during the
                    // action, never gets the action twice.
                    Action<Form> act = OnDialog;
                    OnDialog = null;
                    act(open);
                }
            }
            busy = false;
        }

        /// <summary>
        /// Checks done before each round, so a condition that is already true returns at once
        /// without processing messages. Otherwise it processes messages every 20 ms and fails the
        /// test with "timed out" after the limit, which is 60 seconds by default.
        /// </summary>
        public static void Pump(Func<bool> done, int milliseconds = 60000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public T Get<T>(string name)
        {
            // Reads a Form1 field of any visibility by name. A wrong name gives a null FieldInfo
            // and an exception; a wrong T fails the cast.
            FieldInfo field = typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return (T)field.GetValue(Form);
        }

        public T Control<T>(string name) where T : Control
        {
            // Searches all nested controls. Single requires exactly one control with that name.
            return (T)Form.Controls.Find(name, true).Single();
        }

        public void Click(string name)
        {
            Control c = Form.Controls.Find(name, true).Single();
            // A Button is clicked, a RadioButton is checked, which raises its CheckedChanged, and
            // any other control gets the protected OnClick. One DoEvents then handles the messages
            // this posts.
            if (c is Button)
            {
                ((Button)c).PerformClick();
            }
            else if (c is RadioButton)
            {
                ((RadioButton)c).Checked = true;
            }
            else
            {
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Drops a photo on the window, as a user dragging it from a file manager.
        /// </summary>
        public void Drop(string path)
        {
            ((IDropTarget)Form).OnDragEnter(new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Waits until the background work is over and the controls are unlocked.
        /// </summary>
        public void WaitIdle()
        {
            // Idle means: no wait cursor, Apply enabled, and backgroundWorker2 either not yet
            // created or not busy.
            Pump(() => !Application.UseWaitCursor && Control<Button>("ApplyBtn").Enabled && (Get<AbortableBackgroundWorker>("backgroundWorker2") == null || !Get<AbortableBackgroundWorker>("backgroundWorker2").IsBusy));
            Pump(() => true);
        }

        public void Dispose()
        {
            OnDialog = null;
            // The timer is stopped only after Close, so a message box shown while the form closes
            // can still be answered.
            Form.Close();
            Form.Dispose();
            timer.Stop();
            Application.DoEvents();
        }

        /// <summary>
        /// Each photo gets its own new folder, so repeated names do not clash. It is steel blue
        /// with an orange block over the top-left third of the width and half the height: for
        /// 320x240 that is x 0–105, y 0–119.
        /// </summary>
        public static string Photo(string name = "photo.jpg", int width = 320, int height = 240)
        {
            string dir = Path.Combine(Path.GetTempPath(), "torvavik-gui-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.FillRectangle(Brushes.SteelBlue, 0, 0, width, height);
                    g.FillRectangle(Brushes.Orange, 0, 0, width / 3, height / 2);
                }
                // Saved as PNG when the name ends in .png; every other name, .bmp included, is
                // saved as JPEG.
                bmp.Save(path, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
            return path;
        }
    }
}
