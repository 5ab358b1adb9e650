/*
 * Each test drops a fresh photo, applies the filters, then saves the result. Saving goes either
 * through saveBtn, whose dialog accepts the proposed name in the working folder, or by running
 * Form1's own backgroundWorker3 handlers on a worker the test creates. The checks cover the
 * written file's size, format or crop, and the success message. The deblur tests rewrite
 * appSettings in the test config file through Settings. They either start BlurService.exe on a
 * free loopback port and read its output to see which API calls arrived, or point the program at a
 * port where nothing listens. Settings is declared before Gui in each using, so it is disposed
 * after the form, which puts the config back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EqualizeImageTool.Tests
{
    /// <summary>
    /// Save (job G9) through Form1: the save dialog's stand-in accepts the proposed name, so the
    /// photo lands in the working folder (out/) as &lt;photo&gt;_enhance.jpg.
    /// </summary>
    public class SaveTests
    {
        private const string Saved = "Image successfully saved";

        /// <summary>
        /// A random eight-hex-digit suffix keeps names apart, because saved files from every test
        /// land in the shared out/. At 640x480 the saved size can be told apart from the shown
        /// size.
        /// </summary>
        private static string Applied(Gui gui)
        {
            string photo = Gui.Photo("save" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".jpg", 640, 480);
            gui.Drop(photo);
            gui.Click("ApplyBtn");
            gui.WaitIdle();
            return photo;
        }

        private static void WaitSaved(Gui gui)
        {
            // Waits until backgroundWorker3 exists and has finished, then until the controls are
            // unlocked.
            Gui.Pump(() => gui.Get<AbortableBackgroundWorker>("backgroundWorker3") != null && !gui.Get<AbortableBackgroundWorker>("backgroundWorker3").IsBusy);
            gui.WaitIdle();
        }

        /// <summary>
        /// Presses Save (the dialog's stand-in accepts the proposed name) and returns the photo written.
        /// </summary>
        private static string Save(Gui gui, string photo)
        {
            // For example, /tmp/x/saveab12cd34.jpg is expected as out/saveab12cd34_enhance.jpg.
            string file = Path.Combine(Gui.Out, Path.GetFileNameWithoutExtension(photo) + "_enhance.jpg");
            gui.Click("saveBtn");
            WaitSaved(gui);
            Assert.True(File.Exists(file), file);
            return file;
        }

        /// <summary>
        /// Runs the save worker as saveBtn_Click does after the dialog, with the name given.
        /// </summary>
        private static void SaveAs(Gui gui, string file)
        {
            AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            // CreateDelegate binds Form1's private handlers to this form by name, so the worker
            // does what the real save does.
            worker.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), gui.Form, "backgroundWorker3_DoWork");
            worker.RunWorkerCompleted += (RunWorkerCompletedEventHandler)Delegate.CreateDelegate(typeof(RunWorkerCompletedEventHandler), gui.Form, "backgroundWorker3_RunWorkerCompleted");
            // The worker is stored in the form's field, so WaitSaved, and the handlers if they
            // read it, see this worker.
            typeof(Form1).GetField("backgroundWorker3", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gui.Form, worker);
            worker.RunWorkerAsync(new SaveInfo { Filename = file, Jpegquality = (int)EncodingType.A94 });
            WaitSaved(gui);
        }

        private static Size SizeOf(string file)
        {
            // The image is disposed here, so the file is not held open when the test deletes it.
            using (Image image = Image.FromFile(file))
            {
                return image.Size;
            }
        }

        /// <summary>
        /// Sets appSettings (key, value, ...) in the test's config file, which the GUI reads,
        /// and puts the file back on Dispose.
        /// </summary>
        private sealed class Settings : IDisposable
        {
            private static readonly string ConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            /// <summary>
            /// Read on construction, so Dispose restores the exact text that was there before.
            /// </summary>
            private readonly string original = File.ReadAllText(ConfigFile);

            public Settings(params string[] pairs)
            {
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = ConfigFile }, ConfigurationUserLevel.None);
                for (int i = 0; i < pairs.Length; i += 2)
                {
                    // Keys must already exist in the file; a missing key returns null and throws.
                    // The pairs must come in twos.
                    config.AppSettings.Settings[pairs[i]].Value = pairs[i + 1];
                }
                config.Save(ConfigurationSaveMode.Modified);
                Reload();
                for (int i = 0; i < pairs.Length; i += 2)
                {
                    // Checks after the reload that the process now sees the new values.
                    Assert.Equal(pairs[i + 1], ConfigurationManager.AppSettings[pairs[i]]);
                }
            }

            private static void Reload()
            {
                ConfigurationManager.RefreshSection("appSettings");
                // Mono's RefreshSection does nothing: its config system keeps the file it read in "cfg".
                object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
                // The null-conditionals make this a no-op where those private fields do not exist.
                system?.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(system, null);
            }

            public void Dispose()
            {
                File.WriteAllText(ConfigFile, original);
                Reload();
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port, which is read back and released
            // for the caller.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void SaveWritesTheEnhancedPhotoAtFullSize()
        {
            using (Gui gui = new Gui())
            {
                string photo = Applied(gui);
                string file = Save(gui, photo);
                try
                {
                    // The file must have the photo's own size, 640x480, whatever size the window
                    // shows it at.
                    Assert.Equal(new Size(640, 480), SizeOf(file));
                    Assert.Contains(Saved, gui.Messages);
                }
                finally
                {
                    // Deleted in finally, because out/ is shared by every test.
                    File.Delete(file);
                }
            }
        }

        [Theory]
        [InlineData(".png")]
        [InlineData(".bmp")]
        public void SaveWritesPngAndBmp(string ext)
        {
            using (Gui gui = new Gui())
            {
                string photo = Applied(gui);
                // Written next to the photo in its own temp folder, not in out/.
                string file = Path.ChangeExtension(photo, null) + "_enhance" + ext;
                SaveAs(gui, file);
                Assert.Contains(Saved, gui.Messages);
                byte[] head = File.ReadAllBytes(file).Take(2).ToArray();
                // PNG files begin with 0x89 'P', BMP files with "BM".
                Assert.Equal(ext == ".png" ? new byte[] { 0x89, (byte)'P' } : new byte[] { (byte)'B', (byte)'M' }, head);
                Assert.Equal(new Size(640, 480), SizeOf(file));
            }
        }

        [Fact]
        public void SaveCropsToTheCropRectangle()
        {
            using (Gui gui = new Gui())
            {
                string photo = Applied(gui);
                PictureBox picture = gui.Control<PictureBox>("pictureBox1");
                Rectangle image = gui.Form.GetImageRectangle();
                // A crop over the middle half of the shown image, in the picture box's
                // coordinates.
                gui.Form.rect = new Cropper.CropRectangle(picture, new Rectangle(image.X + image.Width / 4, image.Y + image.Height / 4, image.Width / 2, image.Height / 2));
                string file = Save(gui, photo);
                try
                {
                    using (Bitmap saved = new Bitmap(file))
                    {
                        // Half of 640x480 is 320x240; the range allows for rounding when
                        // converting screen coordinates to image coordinates.
                        Assert.InRange(saved.Width, 318, 322);
                        Assert.InRange(saved.Height, 238, 242);
                        // The orange quarter of the photo is at the crop's top left only.
                        Assert.True(saved.GetPixel(5, 5).R > 200);
                        // The crop spans image x 160–480 and y 120–360. Saved pixel (5,5) is image
                        // (165,125), inside the orange block, which ends at x 213 and y 240. The
                        // far corner falls on steel blue, whose red is 70.
                        Assert.True(saved.GetPixel(saved.Width - 5, saved.Height - 5).R < 150);
                    }
                    Assert.Contains(Saved, gui.Messages);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void BlurIsRemovedByTheOnlineService()
        {
            int port = FreePort();
            List<string> log = new List<string>();
            // The service's standard output is redirected, so each request it logs can be read
            // here.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Gui.Out, "BlurService.exe") + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["LANG"] = "en_US.UTF-8";
            // deblurPro 0 sends deblurring to the service at deblurServiceUrl; the Refocus test
            // below uses 1.
            using (new Settings("deblurPro", "0", "deblurServiceUrl", "http://127.0.0.1:" + port + "/"))
            using (Process service = Process.Start(info))
            {
                try
                {
                    // Output arrives on another thread, hence the lock. The null sent at the end
                    // of the stream is stored as "".
                    service.OutputDataReceived += (s, e) => { lock (log) { log.Add(e.Data ?? ""); } };
                    service.BeginOutputReadLine();
                    // Waits up to 30 seconds for the service to report that it is listening,
                    // before the form can call it.
                    Gui.Pump(() => { lock (log) { return log.Any(l => l.StartsWith("BlurService listening")); } }, 30000);
                    using (Gui gui = new Gui())
                    {
                        string photo = Applied(gui);
                        gui.Control<CheckBox>("checkBoxDeblur").Checked = true;
                        string file = Save(gui, photo);
                        try
                        {
                            Assert.Contains(Saved, gui.Messages);
                            string[] calls;
                            lock (log)
                            {
                                calls = log.ToArray();
                            }
                            Assert.Contains("POST /api/TorvaVik/DranerexUpload", calls);
                            Assert.Contains("POST /api/TorvaVik/DranerexProcessByPath", calls);
                            // The saved photo is the service's result, byte for byte.
                            string download = calls.Single(l => l.StartsWith("GET /api/TorvaVik/DranerexDownload?path="));
                            // For example, "GET …/DranerexDownload?path=r1.jpg" maps to
                            // Temp/BlurService/r1.jpg. Everything after the first '=' is taken as
                            // the name.
                            string result = Path.Combine(Path.GetTempPath(), "BlurService", download.Substring(download.IndexOf('=') + 1));
                            Assert.Equal(File.ReadAllBytes(result), File.ReadAllBytes(file));
                        }
                        finally
                        {
                            File.Delete(file);
                        }
                    }
                }
                finally
                {
                    // Killed in finally, so the service does not outlive a failed test.
                    service.Kill();
                    service.WaitForExit(10000);
                }
            }
        }

        [Fact]
        public void WithoutTheServiceYesSavesLocally()
        {
            // A port found free but never opened, so the service call fails and the program asks
            // about saving locally.
            using (new Settings("deblurPro", "0", "deblurServiceUrl", "http://127.0.0.1:" + FreePort() + "/"))
            using (Gui gui = new Gui())
            {
                // Answers Yes to that question, so the photo is saved without deblurring.
                gui.YesNoAnswer = "Yes";
                string photo = Applied(gui);
                gui.Control<CheckBox>("checkBoxDeblur").Checked = true;
                // Save has already asserted that the file exists, so it is deleted at once.
                File.Delete(Save(gui, photo));
                Assert.Contains(gui.Messages, m => m.StartsWith("The blur removal process is performed on an online service"));
                Assert.Contains(Saved, gui.Messages);
            }
        }

        [Fact]
        public void DeblurProOneUsesRefocus()
        {
            // The helpers run from the working folder: a copy of equalizer/ whose Refocus logs its call.
            string dir = Path.Combine(Path.GetTempPath(), "torvavik-refocus-" + Guid.NewGuid().ToString("N"));
            string refocusLog = Path.Combine(dir, "refocus.log");
            Directory.CreateDirectory(dir);
            Process.Start("cp", "-r \"" + Path.Combine(Gui.Out, "equalizer") + "\" \"" + dir + "/\"").WaitForExit();
            // The script appends its arguments to refocus.log and then runs the real Refocus with
            // them.
            File.WriteAllText(Path.Combine(dir, "equalizer", "Refocus", "Refocus.exe"), "#!/bin/sh\necho \"$@\" >> \"" + refocusLog + "\"\nexec \"" + Path.Combine(Gui.Out, "equalizer", "Refocus", "Refocus.exe") + "\" \"$@\"\n");
            using (new Settings("deblurPro", "1"))
            using (Gui gui = new Gui())
            {
                try
                {
                    string photo = Applied(gui);
                    gui.Control<CheckBox>("checkBoxDeblur").Checked = true;
                    // Switched after Apply, so only the save step runs helpers from the copy, and
                    // the saved file lands in dir.
                    Environment.CurrentDirectory = dir;
                    gui.Click("saveBtn");
                    WaitSaved(gui);
                    Assert.True(File.Exists(Path.Combine(dir, Path.GetFileNameWithoutExtension(photo) + "_enhance.jpg")));
                    Assert.Contains(Saved, gui.Messages);
                    // Refocus must have been called, with arguments starting with "-i ".
                    Assert.StartsWith("-i ", File.ReadAllText(refocusLog));
                }
                finally
                {
                    // Restored even if an assertion fails, so later code runs from out/ again.
                    Environment.CurrentDirectory = Gui.Out;
                }
            }
        }
    }
}
