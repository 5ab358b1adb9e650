/*
 * Each test builds a Gui, acts on controls by name, and checks Form1 fields read by reflection,
 * control states, pixels, or files in the shared temp folder. The command-line test alone starts
 * the program as a separate mono process with its own HOME, and watches its debug log. Dialogs are
 * answered by OnDialog actions that fill in their controls and press their buttons. A local
 * HttpListener serves the photo for the URL import. DefaultSettings is the line the program writes
 * on first start and that the settings dialog's defaults bring back; other tests build their
 * settings from it by replacing single keys.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EqualizeImageTool.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Compared, after Trim, with the whole settings file, so key order and spelling matter.
        /// </summary>
        private const string DefaultSettings = "original=1;denoise=0;level_shadows=1;denoise_level_shadows=0;denoise_level_shadows_lowsharp=1;denoise_level_shadows_highsharp=0;light_level_shadows=1;light_denoise_level_shadows=0;light_denoise_level_shadows_lowsharp=1;light_denoise_level_shadows_highsharp=0;denoise_level_redeye_lowsharp=1;denoise_level_redeye_highsharp=0;light_denoise_level_redeye_lowsharp=1;light_denoise_level_redeye_highsharp=0;level_shadows_lowsharp=0;light_level_shadows_lowsharp=0;version=3;format=jpg;jpeg=94;proc=1;resizeFolder=0;resizeWidthFolder=2400";

        [Fact]
        public void StartAsksAboutPlayStoreWritesSettingsAndEmptiesTempFolder()
        {
            Directory.CreateDirectory(Gui.TempFolder);
            // Removing both files makes the start behave like a first run; File.Delete does not
            // throw when a file is missing.
            File.Delete(Gui.TempFolder + "/AndroidCheck.ini");
            File.Delete(Gui.SettingsFile);
            File.WriteAllText(Gui.TempFolder + "/leftover.bmp", "x");
            // Startup must delete leftover.bmp but keep debug.txt.
            File.WriteAllText(Gui.TempFolder + "/debug.txt", "kept");

            // With null, the harness writes no settings, so the program must write its defaults.
            using (Gui gui = new Gui(settings: null))
            {
                Assert.Contains(gui.Messages, m => m.StartsWith("Go to the Playstore"));
                // Answering No stores "1", and that stops the question on later starts.
                Assert.Equal("1", File.ReadAllText(Gui.TempFolder + "/AndroidCheck.ini").Trim());
                Assert.Equal(DefaultSettings, File.ReadAllText(Gui.SettingsFile).Trim());
                Assert.False(File.Exists(Gui.TempFolder + "/leftover.bmp"));
                Assert.True(File.Exists(Gui.TempFolder + "/debug.txt"));
                // The en-US culture selects the English radio button.
                Assert.True(gui.Control<RadioButton>("radioButtonEng").Checked);
            }
            // Answered No, the question is not asked again.
            using (Gui gui = new Gui())
            {
                // The second start also writes proc=0, and only the question's absence is checked.
                Assert.DoesNotContain(gui.Messages, m => m.StartsWith("Go to the Playstore"));
            }
        }

        [Fact]
        public void PhotoOnTheCommandLineIsLoadedAndProcessed()
        {
            // The installed layout copied, with debug on, so the program logs its steps.
            string dir = Path.Combine(Path.GetTempPath(), "torvavik-start-" + Guid.NewGuid().ToString("N"));
            // dir does not exist yet, so cp -r creates it as a copy of out/ rather than nesting
            // out/ inside it.
            Process.Start("cp", "-r \"" + Gui.Out + "\" \"" + dir + "\"").WaitForExit();
            string config = Path.Combine(dir, "EqualizeImageTool.exe.config");
            // Turns debug on only where the exact attribute text appears in the copied config.
            File.WriteAllText(config, File.ReadAllText(config).Replace("key=\"debug\" value=\"false\"", "key=\"debug\" value=\"true\""));
            string home = Path.Combine(dir, "home");
            // A separate HOME gives the child its own TorvaVikTemp. Writing AndroidCheck.ini as
            // "1" stops the Play Store question, which nothing here would answer.
            Directory.CreateDirectory(home + "/TorvaVikTemp");
            File.WriteAllText(home + "/TorvaVikTemp/AndroidCheck.ini", "1\n");
            string photo = Gui.Photo();

            ProcessStartInfo info = new ProcessStartInfo("mono", "EqualizeImageTool.exe \"" + photo + "\"") { WorkingDirectory = dir, UseShellExecute = false };
            info.EnvironmentVariables["HOME"] = home;
            using (Process gui = Process.Start(info))
            {
                string debug = home + "/TorvaVikTemp/debug.txt";
                try
                {
                    // "Save final file" in the debug log shows the photo from the command line got
                    // as far as saving; the default limit is 60 seconds.
                    Gui.Pump(() => File.Exists(debug) && File.ReadAllText(debug).Contains("Save final file"));
                }
                finally
                {
                    // The window never closes by itself, so it is killed once the log line
                    // appears, or on timeout.
                    gui.Kill();
                }
            }
        }

        [Fact]
        public void ApplyShowsBothVersionsAndTheOriginalWhileHeld()
        {
            using (Gui gui = new Gui())
            {
                gui.Drop(Gui.Photo());
                Assert.False(gui.Get<bool>("isApply"));
                gui.Click("ApplyBtn");
                gui.WaitIdle();

                PictureBox picture = gui.Control<PictureBox>("pictureBox1");
                Image first = gui.Get<Image>("filteredImage");
                Image second = gui.Get<Image>("filteredSecondImage");
                Assert.True(gui.Get<bool>("isApply"));
                Assert.Same(first, picture.Image);
                Assert.NotNull(second);
                // (200,200) lies in the steel blue part of the 320x240 photo, and the two
                // processed versions must differ there.
                Assert.NotEqual(((Bitmap)first).GetPixel(200, 200), ((Bitmap)second).GetPixel(200, 200));

                // pictureBoxChange switches the picture box between the two versions; two presses
                // go back to the first.
                gui.Click("pictureBoxChange");
                Assert.Same(second, picture.Image);
                gui.Click("pictureBoxChange");
                Assert.Same(first, picture.Image);

                // The form's own mouse handlers are called directly, with the picture box as
                // sender.
                MethodInfo down = typeof(Form1).GetMethod("pictureBox1_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo up = typeof(Form1).GetMethod("pictureBox1_MouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
                down.Invoke(gui.Form, new object[] { picture, press });
                Assert.NotSame(first, picture.Image);
                // While the button is held, the picture shows another image, in which (10,10) is
                // in the orange block.
                Assert.Equal(Color.Orange.ToArgb(), ((Bitmap)picture.Image).GetPixel(10, 10).ToArgb());
                up.Invoke(gui.Form, new object[] { picture, press });
                // Releasing puts back the same filteredImage object.
                Assert.Same(first, picture.Image);
            }
        }

        [Fact]
        public void ProfilesPresetsAndResetsSetTheControls()
        {
            using (Gui gui = new Gui())
            {
                gui.Control<NumericUpDown>("huenumericUpDown").Value = 20;
                // button1 resets the hue to 0.
                gui.Click("button1");
                Assert.Equal(0m, gui.Control<NumericUpDown>("huenumericUpDown").Value);

                // Each preset sets the checkboxes: Nature clears denoise, Denoise sets it, and
                // Empty sets deblur and clears sharpening.
                gui.Click("radioButtonNature");
                Assert.False(gui.Control<CheckBox>("denoisecheck").Checked);
                gui.Click("radioButtonDenoise");
                Assert.True(gui.Control<CheckBox>("denoisecheck").Checked);
                gui.Click("radioButtonEmpty");
                Assert.True(gui.Control<CheckBox>("checkBoxDeblur").Checked);
                Assert.False(gui.Control<CheckBox>("sharpchk").Checked);

                gui.Click("radioButtonShadowHigh");
                // High shadows gives 3 and medium light gives 300.
                Assert.Equal(3m, gui.Control<NumericUpDown>("numericUpDownShadow").Value);
                gui.Click("radioButtonLightMedium");
                Assert.Equal(300m, gui.Control<NumericUpDown>("numericUpDownHighlight2").Value);

                // Reset goes back to the Default profile and its values: saturation 0.98, shadow
                // 0.5, denoise on, deblur off.
                gui.Click("ResetBtn");
                Assert.True(gui.Control<RadioButton>("radioButtonDefault").Checked);
                Assert.Equal(0.98m, gui.Control<NumericUpDown>("satnumericUpDown").Value);
                Assert.Equal(0.5m, gui.Control<NumericUpDown>("numericUpDownShadow").Value);
                Assert.True(gui.Control<CheckBox>("denoisecheck").Checked);
                Assert.False(gui.Control<CheckBox>("checkBoxDeblur").Checked);
            }
        }

        [Fact]
        public void RotateAndFlipsTurnBothVersions()
        {
            using (Gui gui = new Gui())
            {
                gui.Drop(Gui.Photo());
                gui.Click("ApplyBtn");
                gui.WaitIdle();

                gui.Click("buttonrotate");
                // A 90° turn swaps 320x240 to 240x320 in both versions, and rotation records 90.
                Assert.Equal(new Size(240, 320), gui.Get<Image>("filteredImage").Size);
                Assert.Equal(new Size(240, 320), gui.Get<Image>("filteredSecondImage").Size);
                Assert.Equal(90, gui.Get<int>("rotation"));

                // After the turn the orange corner is top right; a vertical flip takes it to the bottom.
                Bitmap shown = (Bitmap)gui.Control<PictureBox>("pictureBox1").Image;
                // A turn by 90° clockwise maps (x,y) to (239−y, x) here. The orange block, x 0–105
                // and y 0–119, moves to x 120–239, y 0–105, which holds (230,10).
                Assert.True(shown.GetPixel(230, 10).R > 200);
                gui.Click("cButton1");
                Assert.Equal(180, gui.Get<int>("flipx"));
                // cButton1 maps y to 319−y, so (230,10) becomes (230,309); the check reads
                // (230,310).
                Assert.True(((Bitmap)gui.Get<Image>("filteredSecondImage")).GetPixel(230, 310).R > 200);
                gui.Click("cButton2");
                Assert.Equal(180, gui.Get<int>("flipy"));
                // cButton2 then maps x to 239−x, so (230,309) becomes (9,309); the check reads
                // (10,310). Both versions are flipped.
                Assert.True(((Bitmap)gui.Get<Image>("filteredImage")).GetPixel(10, 310).R > 200);
            }
        }

        [Fact]
        public void SettingsDialogShowsSavesAndRestoresDefaults()
        {
            // Starts with proc=0 and jpeg=80, so the dialog's controls can be checked against the
            // file.
            using (Gui gui = new Gui(settings: DefaultSettings.Replace("proc=1", "proc=0").Replace("jpeg=94", "jpeg=80")))
            {
                bool shown = false;
                gui.OnDialog = f =>
                {
                    Assert.Equal("SettingsForm", f.Name);
                    CheckBox proc = (CheckBox)f.Controls["checkBoxP"];
                    // shown is true only if the dialog loaded both values from the file.
                    shown = !proc.Checked && ((NumericUpDown)f.Controls["numericUpDownJpeg"]).Value == 80;
                    // Ticking proc and pressing button1 must write proc=1 and keep jpeg=80.
                    proc.Checked = true;
                    ((Button)f.Controls["button1"]).PerformClick();
                };
                gui.Click("button7");
                Assert.True(shown);
                Assert.Equal(DefaultSettings.Replace("jpeg=94", "jpeg=80"), File.ReadAllText(Gui.SettingsFile).Trim());

                // button2 restores the dialog's defaults, and button1 then saves them, so the file
                // equals DefaultSettings.
                gui.OnDialog = f =>
                {
                    ((Button)f.Controls["button2"]).PerformClick();
                    ((Button)f.Controls["button1"]).PerformClick();
                };
                gui.Click("button7");
                Assert.Equal(DefaultSettings, File.ReadAllText(Gui.SettingsFile).Trim());
            }
        }

        [Fact]
        public void LanguageFollowsTheCultureAndTheRadioButtons()
        {
            // The it-IT culture selects the Italian button and Italian texts; choosing English
            // switches the texts at once.
            using (Gui gui = new Gui("it-IT"))
            {
                Assert.True(gui.Control<RadioButton>("radioButtonIta").Checked);
                Assert.Equal("Applica", gui.Control<Button>("ApplyBtn").Text);
                gui.Click("radioButtonEng");
                Assert.Equal("Apply", gui.Control<Button>("ApplyBtn").Text);
            }
        }

        /// <summary>
        /// The "Process directly" box decides, whatever the proc setting says.
        /// </summary>
        [Theory]
        [InlineData(true, "proc=0")]
        [InlineData(false, "proc=1")]
        public void OpenUrlImportsAWebPhotoAndProcessesItWhenTheBoxIsTicked(bool ticked, string settings)
        {
            byte[] photo = File.ReadAllBytes(Gui.Photo());
            using (HttpListener server = new HttpListener())
            {
                // A random port between 20000 and 39999.
                int port = new Random().Next(20000, 40000);
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                // Answers a single request, whatever its path, with the photo's bytes; only one
                // BeginGetContext is made.
                server.BeginGetContext(result =>
                {
                    HttpListenerContext context = server.EndGetContext(result);
                    context.Response.OutputStream.Write(photo, 0, photo.Length);
                    context.Response.Close();
                }, null);

                using (Gui gui = new Gui(settings: settings))
                {
                    gui.OnDialog = f =>
                    {
                        Assert.Equal("OpenUrlForm", f.Name);
                        // The form must hold exactly one TextBox, which takes the URL.
                        f.Controls.OfType<TextBox>().Single().Text = "http://127.0.0.1:" + port + "/web.jpg";
                        ((CheckBox)f.Controls["checkBoxProcess"]).Checked = ticked;
                        ((Button)f.Controls["button1"]).PerformClick();
                    };
                    gui.Click("button6");
                    // The imported photo keeps the URL's last part, web.jpg, as its name. When the
                    // box is ticked, the wait also covers processing.
                    Gui.Pump(() => gui.Get<OpenFileDialog>("openFile").FileName.EndsWith("web.jpg") && (!ticked || gui.Get<bool>("isApply")));
                    gui.WaitIdle();
                    Assert.Equal(ticked, gui.Get<bool>("isApply"));
                    // The picture shows filteredImage itself only when the box was ticked.
                    Assert.Equal(ticked, gui.Get<Image>("filteredImage") == gui.Control<PictureBox>("pictureBox1").Image);
                }
            }
        }
    }
}
