/*
 * Each test builds a Gui, loads a generated photo by dropping it or through the open dialog,
 * presses buttons by name, and pumps the message loop until a Form1 field read by reflection, or a
 * recorded message box text, shows the expected state. The action that Choose returns answers the
 * file dialog. The Gui timer runs that action once, on the next visible form other than the main
 * window. Mouse input to the picture box is raised by calling Control's protected handlers, so the
 * box's own handlers run just as they do for real input.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EqualizeImageTool.Tests
{
    /// <summary>
    /// Open File, Stop and Crop.
    /// </summary>
    public class ButtonTests
    {
        /// <summary>
        /// Flattens every descendant depth first, each child followed by its own descendants, so
        /// controls nested in panels of the dialog are found; the parent itself is not included.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Invokes a protected Control method such as OnMouseDown by name. The name must match a
        /// method that takes a single MouseEventArgs. The event is a single click with no wheel
        /// delta, at the given point in the control's coordinates.
        /// </summary>
        private static void Mouse(Control control, string name, MouseButtons button, Point at)
        {
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
        }

        /// <summary>
        /// The user types the path into the file dialog and presses Open.
        /// </summary>
        private static Action<Form> Choose(string path)
        {
            // Runs from Gui's timer tick, with the dialog form as f, and only once, because Answer
            // clears OnDialog before calling it.
            return f =>
            {
                // Mono's dialog makes thumbnails of the photos in the folder it opens on, and pressing
                // Open while it is still making them deadlocks; a second is ample for them.
                DateTime shown = DateTime.Now.AddSeconds(1);
                Gui.Pump(() => DateTime.Now > shown);
                // The last combo box with an editable style is taken as the file name field. Last
                // throws when there is none, which fails the test.
                All(f).OfType<ComboBox>().Last(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // The "&" mnemonic marker is stripped, so "&Open" also matches.
                All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
        }

        /// <summary>
        /// With proc=1, opening a file should start processing by itself, so the test waits for
        /// isApply and then for the worker to finish.
        /// </summary>
        [Fact]
        public void OpenFileLoadsTheChosenPhotoAndProcessesItWhenProcIsSet()
        {
            string photo = Gui.Photo("chosen.jpg");
            using (Gui gui = new Gui(settings: "proc=1"))
            {
                gui.OnDialog = Choose(photo);
                gui.Click("OpenFileBtn");
                Gui.Pump(() => gui.Get<bool>("isApply"));
                gui.WaitIdle();
                Assert.Equal(photo, gui.Get<OpenFileDialog>("openFile").FileName);
                // Assert.Same checks the object: the picture box must show filteredImage itself,
                // not a copy.
                Assert.Same(gui.Get<Image>("filteredImage"), gui.Control<PictureBox>("pictureBox1").Image);
            }
        }

        [Fact]
        public void OpenFileRejectingAFileKeepsTheOpenPhotoForApply()
        {
            string photo = Gui.Photo();
            string bad = Path.Combine(Path.GetDirectoryName(photo), "bad.jpg");
            File.WriteAllText(bad, "not a photo");
            using (Gui gui = new Gui())
            {
                gui.Drop(photo);
                string open = gui.Get<OpenFileDialog>("openFile").FileName;
                // Counts the rejections already recorded, so the wait below looks only for a new
                // one.
                int rejected = gui.Messages.Count(m => m == "Not supported file");
                gui.OnDialog = Choose(bad);
                gui.Click("OpenFileBtn");
                // Waits until the bad file has been rejected. The open dialog's FileName must
                // still name the photo that was open before, so Apply works on it.
                Gui.Pump(() => gui.Messages.Count(m => m == "Not supported file") > rejected);
                Assert.Equal(open, gui.Get<OpenFileDialog>("openFile").FileName);
                gui.Click("ApplyBtn");
                gui.WaitIdle();
                Assert.DoesNotContain(gui.Messages, m => m.StartsWith("Error"));
                Assert.Same(gui.Get<Image>("filteredImage"), gui.Control<PictureBox>("pictureBox1").Image);
            }
        }

        [Fact]
        public void StopCancelsTheRunningApplyAndUnlocksTheButtons()
        {
            // Run from a folder whose equalizer is slow, so Stop comes while the work waits for it.
            string run = Path.Combine(Path.GetTempPath(), "torvavik-stop-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(run);
            // Copies equalizer/ with the Unix cp, so the program finds its helpers under the new
            // folder.
            Process.Start("cp", "-r \"" + Gui.Out + "/equalizer\" \"" + run + "\"").WaitForExit();
            // Replaces the equalizer with a shell script that sleeps 5 seconds and then runs the
            // real one, so the work is still waiting when Stop comes about a second later.
            File.WriteAllText(run + "/equalizer/ImgEqualization.exe", "#!/bin/sh\nsleep 5\nexec \"" + Gui.Out + "/equalizer/ImgEqualization.exe\" \"$@\"\n");
            using (Gui gui = new Gui())
            {
                // Set after the Gui constructor, which points the working folder at out/; set any
                // earlier, it would be overwritten.
                Environment.CurrentDirectory = run;
                gui.Drop(Gui.Photo());
                gui.Click("ApplyBtn");
                // StopBtn becomes enabled only once the work has begun, and Apply must be locked
                // while it runs.
                Gui.Pump(() => gui.Control<Button>("StopBtn").Enabled);
                Assert.False(gui.Control<Button>("ApplyBtn").Enabled);
                // Waits one second of pumping so the worker is inside the sleeping script when
                // Stop is pressed.
                DateTime waiting = DateTime.Now.AddSeconds(1);
                Gui.Pump(() => DateTime.Now > waiting);
                gui.Click("StopBtn");
                Gui.Pump(() => gui.Messages.Contains("Photo processing has been cancelled"));
                Assert.DoesNotContain(gui.Messages, m => m.StartsWith("Error"));
                gui.WaitIdle();
                // After cancelling, isApply stays false and Stop is disabled again.
                Assert.False(gui.Get<bool>("isApply"));
                Assert.False(gui.Control<Button>("StopBtn").Enabled);
            }
        }

        [Fact]
        public void CropPutsAMovableRectangleOnThePictureAndTakesItOff()
        {
            using (Gui gui = new Gui())
            {
                gui.Drop(Gui.Photo());
                gui.Click("ApplyBtn");
                gui.WaitIdle();
                PictureBox picture = gui.Control<PictureBox>("pictureBox1");
                Button crop = gui.Control<Button>("cButtonCrop");

                gui.Click("cButtonCrop");
                // Crop stores the new rectangle in Form1's rect field.
                Cropper.CropRectangle rect = gui.Get<Cropper.CropRectangle>("rect");
                Assert.NotNull(rect);
                Assert.Equal("Uncrop", crop.Text);
                Rectangle before = rect.rect;
                // The centre of the rectangle, e.g. a rectangle at (10,20) of size 100x60 gives
                // (60,50). Pressing there grabs the rectangle for moving.
                Point centre = new Point(before.X + before.Width / 2, before.Y + before.Height / 2);
                Mouse(picture, "OnMouseDown", MouseButtons.Left, centre);
                Mouse(picture, "OnMouseMove", MouseButtons.Left, centre + new Size(20, 10));
                Mouse(picture, "OnMouseUp", MouseButtons.Left, centre + new Size(20, 10));
                // A drag of (20,10) must move the rectangle by exactly that offset.
                Assert.Equal(before.Location + new Size(20, 10), rect.rect.Location);

                // A right press inside shows only the cropped area.
                Mouse(picture, "OnMouseDown", MouseButtons.Right, centre + new Size(20, 10));
                Assert.Equal(Color.Black.ToArgb(), ((Bitmap)picture.Image).GetPixel(1, 1).ToArgb());
                Mouse(picture, "OnMouseUp", MouseButtons.Right, centre + new Size(20, 10));
                // Releasing the right button brings back the filteredImage object itself.
                Assert.Same(gui.Get<Image>("filteredImage"), picture.Image);

                gui.Click("cButtonCrop");
                // The second press removes the rectangle, leaving the field null, and the button
                // text goes back to Crop.
                Assert.Null(gui.Get<Cropper.CropRectangle>("rect"));
                Assert.Equal("Crop", crop.Text);
            }
        }
    }
}
