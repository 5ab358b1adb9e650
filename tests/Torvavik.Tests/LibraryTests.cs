/*
 * Calls the library's static Filter, FilterAdjust and Sharpen directly, and logs through
 * LogManage. Filter is given executionpath so it finds its helper programs under that folder,
 * normally out/. Some tests put shell scripts in place of the helpers under equalizer/ that record
 * their arguments, flood standard output or hang, so that strengths and timeouts can be checked.
 * One test writes the shared settings file in TempFolder and restores it afterwards, which relies
 * on the serial test run set in TestFiles.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Lib = Torvavik.Torvavik;

namespace Torvavik.Tests
{
    public class LibraryTests
    {
        public LibraryTests()
        {
            // Output names depend on the current culture, so every test starts with the English
            // names unless it switches culture itself.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        [Fact]
        public void FilterWritesBothEnhancedVersionsBesideThePhoto()
        {
            string dir = TestFiles.NewFolder();
            string photo = TestFiles.Photo(dir);

            // Version 3 asks for both versions, so the loop below expects vers1 and vers2.
            Assert.True(Lib.Filter(photo, version: 3, executionpath: TestFiles.Out));

            foreach (string version in new[] { "1", "2" })
            {
                string output = Path.Combine(dir, "photo_enhance_vers" + version + ".jpg");
                Assert.Equal(new Size(160, 120), TestFiles.SizeOf(output));
                // The mean channel difference must exceed 2 levels, so an output that only copies
                // the photo fails.
                Assert.True(TestFiles.Difference(photo, output) > 2);
            }
            // Intermediate files are removed unless keepTempFile is set.
            Assert.Equal(3, Directory.GetFiles(dir).Length);
        }

        [Fact]
        public void FilterNamesItsOutputsByCultureAndGivenName()
        {
            string dir = TestFiles.NewFolder();
            string photo = TestFiles.Photo(dir);

            // Under Italian culture the name part "enhance" becomes "migliora".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            Assert.True(Lib.Filter(photo, version: 1, denoise: false, executionpath: TestFiles.Out));
            Assert.True(File.Exists(Path.Combine(dir, "photo_migliora_vers1.jpg")));

            // A given name gets the version suffix; png and bmp keep their type, others become jpg.
            Assert.True(Lib.Filter(photo, Path.Combine(dir, "out.gif"), 2, executionpath: TestFiles.Out));
            // The gif output becomes jpg, and version 2 writes only the vers2 file.
            Assert.True(File.Exists(Path.Combine(dir, "out_vers2.jpg")));
            Assert.True(Lib.Filter(photo, Path.Combine(dir, "out.png"), 1, denoise: false, executionpath: TestFiles.Out));
            Assert.True(File.Exists(Path.Combine(dir, "out_vers1.png")));
            Assert.False(File.Exists(Path.Combine(dir, "out_vers2.png")));

            // The invariant culture's name is empty: the English names.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.True(Lib.Filter(photo, version: 1, denoise: false, executionpath: TestFiles.Out));
            Assert.True(File.Exists(Path.Combine(dir, "photo_enhance_vers1.jpg")));
        }

        [Fact]
        public void FilterTakesVersionZeroFromTheSettingsFile()
        {
            string dir = TestFiles.NewFolder();
            string photo = TestFiles.Photo(dir);
            // The file lives in the shared TempFolder, so its content is saved and put back in
            // finally.
            string settings = TestFiles.TempFolder + "/TorvavikSettingsDefinitiveVersion.ini";
            string saved = File.Exists(settings) ? File.ReadAllText(settings) : null;
            try
            {
                // Filter gets no version argument here, so the expected outputs come from
                // version=2 in this file.
                File.WriteAllText(settings, "proc=0;version=2;denoisePro=0\n");
                Assert.True(Lib.Filter(photo, executionpath: TestFiles.Out));
                Assert.False(File.Exists(Path.Combine(dir, "photo_enhance_vers1.jpg")));
                Assert.True(File.Exists(Path.Combine(dir, "photo_enhance_vers2.jpg")));

                // A value other than 1, 2 or 3 is ignored and both versions are made.
                File.WriteAllText(settings, "version=7\n");
                Assert.True(Lib.Filter(photo, Path.Combine(dir, "all.jpg"), denoise: false, executionpath: TestFiles.Out));
                Assert.True(File.Exists(Path.Combine(dir, "all_vers1.jpg")));
                Assert.True(File.Exists(Path.Combine(dir, "all_vers2.jpg")));
            }
            finally
            {
                // If no file existed before the test, it is removed rather than left with test
                // content.
                if (saved == null)
                {
                    File.Delete(settings);
                }
                else
                {
                    File.WriteAllText(settings, saved);
                }
            }
        }

        [Fact]
        public void FilterRotatesAndCropsWithinThePhoto()
        {
            string dir = TestFiles.NewFolder();
            string photo = TestFiles.Photo(dir);

            Assert.True(Lib.Filter(photo, Path.Combine(dir, "turned.png"), 1, 90, denoise: false, addInitialRotation: true, executionpath: TestFiles.Out));
            // addInitialRotation with 90 turns the 160 by 120 photo to 120 by 160.
            Assert.Equal(new Size(120, 160), TestFiles.SizeOf(Path.Combine(dir, "turned_vers1.png")));

            // The crop is cut to the photo: x 100 with width 100 on a 160 px wide photo keeps 60 px.
            Assert.True(Lib.Filter(photo, Path.Combine(dir, "crop.png"), 1, denoise: false, xCrop: 100, yCrop: 10, wCrop: 100, hCrop: 50, executionpath: TestFiles.Out));
            Assert.Equal(new Size(60, 50), TestFiles.SizeOf(Path.Combine(dir, "crop_vers1.png")));

            // resize caps the longer side and pads to even sizes.
            Assert.True(Lib.Filter(photo, Path.Combine(dir, "small.png"), 1, resize: true, resizeMaxWidth: 81, denoise: false, executionpath: TestFiles.Out));
            // Scaling the 160 by 120 photo to a longest side of 81 gives about 81 by 61, and both
            // odd sides are padded up to 82 by 62.
            Assert.Equal(new Size(82, 62), TestFiles.SizeOf(Path.Combine(dir, "small_vers1.png")));
        }

        [Fact]
        public void FilterReadsOtherFormats()
        {
            string dir = TestFiles.NewFolder();
            string photo = TestFiles.Photo(dir);
            foreach (string ext in new[] { "pcx", "webp" })
            {
                string input = Path.Combine(dir, "photo." + ext);
                // ImageMagick's convert must be on PATH to make the pcx and webp inputs, and
                // WaitForExit ensures the file exists before Filter reads it.
                System.Diagnostics.Process.Start("convert", "\"" + photo + "\" \"" + input + "\"").WaitForExit();
                Assert.True(Lib.Filter(input, Path.Combine(dir, ext + ".bmp"), 1, denoise: false, executionpath: TestFiles.Out));
                Assert.Equal(new Size(160, 120), TestFiles.SizeOf(Path.Combine(dir, ext + "_vers1.bmp")));
            }
            File.WriteAllText(Path.Combine(dir, "photo.nef"), "not a photo");
            // A text file named as a raw photo makes Filter return false rather than throw.
            Assert.False(Lib.Filter(Path.Combine(dir, "photo.nef"), version: 1, executionpath: TestFiles.Out));
        }

        /// <summary>
        /// Runs Filter against a recording equalizer that writes no result, and returns the
        /// strength argument of each call.
        /// </summary>
        private static string[] EqualizerStrengths(int width, int height, int sharpv, bool sharp, bool deblur)
        {
            // The scratch folder becomes executionpath, so Filter runs the fake equalizer placed
            // in its equalizer subfolder.
            string dir = TestFiles.NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "equalizer"));
            string script = Path.Combine(dir, "equalizer", "ImgEqualization.exe");
            // The script appends its seventh argument, the strength, once per call and writes no
            // image, which is why Filter returns false below.
            File.WriteAllText(script, "#!/bin/sh\necho \"$7\" >> \"" + dir + "/calls.txt\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            // The photo's width and height choose the pixel band that decides the strength.
            string photo = TestFiles.Photo(dir, width, height, "strengths.jpg");

            Assert.False(Lib.Filter(photo, version: 1, denoise: false, sharp: sharp, sharpv: sharpv, deblur: deblur, executionpath: dir + "/"));
            return File.ReadAllLines(Path.Combine(dir, "calls.txt"));
        }

        [Fact]
        public async Task FilterDrainsAChattyEqualizerAndStopsHungHelpersAtTheirTimeouts()
        {
            string dir = TestFiles.NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "equalizer", "Refocus"));
            // More than a pipe holds on standard output, with standard error still open.
            string equalizer = "#!/bin/sh\nhead -c 300000 /dev/zero\nexec \"" + TestFiles.Out + "equalizer/ImgEqualization.exe\" \"$@\"\n";
            // Refocus and Denoiser sleep for 600 seconds, so Filter can only finish through its
            // timeouts.
            foreach (var helper in new[] { ("ImgEqualization.exe", equalizer), ("Refocus/Refocus.exe", "#!/bin/sh\nexec sleep 600\n"), ("Denoiser.exe", "#!/bin/sh\nexec sleep 600\n") })
            {
                string script = Path.Combine(dir, "equalizer", helper.Item1);
                File.WriteAllText(script, helper.Item2);
                System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            }
            string photo = TestFiles.Photo(dir);

            // App.config: logProcess, and 3 s timeouts for deblur and denoise.
            Task<bool> run = Task.Run(() => Lib.Filter(photo, Path.Combine(dir, "out.png"), 1, deblur: true, executionpath: dir + "/", deblurPro: 1));
            // A 60-second guard: WhenAny returns the run task only if Filter ended first.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(60000)));
            // Filter still reports success, and the equalizer's image is written, although both
            // hung helpers were stopped.
            Assert.True(await run);
            Assert.Equal(new Size(160, 120), TestFiles.SizeOf(Path.Combine(dir, "out_vers1.png")));
        }

        [Fact]
        public void EqualizerStrengthFollowsThePixelBands()
        {
            // 1798 by 1000 and 1800 by 1000 fall on either side of a pixel-count band edge, and
            // each row also fixes a sharpv level.
            Assert.Equal(new[] { "1.8" }, EqualizerStrengths(1798, 1000, 1, true, false));
            Assert.Equal(new[] { "6.5" }, EqualizerStrengths(1800, 1000, 3, true, false));
            Assert.Equal(new[] { "5.2" }, EqualizerStrengths(2000, 1600, 2, true, false));
        }

        [Fact]
        public void BuiltInDeblurIsRetriedWeakerUntilItsStrengthIsSpent()
        {
            // Each attempt writes no result, so the strength drops by 10 per retry from 65 to 5,
            // and the next step, -5, is not tried.
            Assert.Equal(new[] { "65", "55", "45", "35", "25", "15", "5" }, EqualizerStrengths(200, 100, 1, false, true));
            // With sharpening in the same pass its strength is added on top.
            Assert.Equal("66.8", EqualizerStrengths(200, 100, 1, true, true).First());
        }

        [Fact]
        public void FilterAdjustBrightensIntoVersionOne()
        {
            string dir = TestFiles.NewFolder();
            string photo = TestFiles.Photo(dir);

            Assert.True(Lib.FilterAdjust(photo, photo, Path.Combine(dir, "adjusted.jpg"), brightVal: 60));
            string output = Path.Combine(dir, "adjusted_vers1.jpg");
            using (Bitmap before = new Bitmap(photo))
            using (Bitmap after = new Bitmap(output))
            {
                // Brightness is on a 0 to 1 scale, so the pixel must rise by more than a tenth.
                Assert.True(after.GetPixel(100, 100).GetBrightness() > before.GetPixel(100, 100).GetBrightness() + 0.1);
            }
            // An empty output path makes FilterAdjust return false.
            Assert.False(Lib.FilterAdjust(photo, photo, ""));
            Assert.False(Lib.FilterAdjust(photo, Path.Combine(dir, "missing.jpg"), output));
        }

        [Fact]
        public void SharpenRaisesEdgesAndKeepsFlatAreasAndBorder()
        {
            // The left half is gray 100 and the right half gray 200, giving one vertical edge
            // between columns 9 and 10.
            Bitmap bmp = new Bitmap(20, 20);
            for (int x = 0; x < 20; x++)
            {
                for (int y = 0; y < 20; y++)
                {
                    bmp.SetPixel(x, y, x < 10 ? Color.FromArgb(100, 100, 100) : Color.FromArgb(200, 200, 200));
                }
            }

            using (Bitmap result = Lib.Sharpen(bmp, 0.5))
            {
                // Pixels away from the edge keep their value, pixels on each side of the edge
                // overshoot outward, and the corner pixel of the border is left unchanged.
                Assert.Equal(100, result.GetPixel(4, 10).R);
                Assert.Equal(200, result.GetPixel(15, 10).R);
                Assert.True(result.GetPixel(9, 10).R < 100);
                Assert.True(result.GetPixel(10, 10).R > 200);
                Assert.Equal(100, result.GetPixel(0, 0).R);
            }
        }

        [Fact]
        public void WriteLogWritesThroughLog4NetAtTheGivenLevel()
        {
            // TRACE is expected to be written at DEBUG level, and the default level writes
            // nothing.
            LogManage.WriteLog(LogLevelL4N.INFO, "info message");
            LogManage.WriteLog(LogLevelL4N.TRACE, "trace message");
            LogManage.WriteLog(default(LogLevelL4N), "no level");
            // Shutdown flushes and closes the appenders so the log file can be read in full.
            log4net.LogManager.Shutdown();

            string log = File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Torvavik.Tests.log"));
            Assert.Contains("INFO info message", log);
            Assert.Contains("DEBUG trace message", log);
            Assert.DoesNotContain("no level", log);
        }
    }
}
