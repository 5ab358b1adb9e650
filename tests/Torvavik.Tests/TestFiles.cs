/*
 * Shared helpers for the tests. They find the repository root by walking up to Torvavik.slnx, give
 * the out/ and TempFolder paths, make scratch folders and synthetic photos, measure and compare
 * images, and run out/ programs under Mono with a chosen locale. The assembly attribute runs all
 * tests one at a time, because they share TempFolder, the settings file in it and the log file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torvavik.Tests
{
    /// <summary>
    /// Paths of the built product (out/ at the repository root) and of a scratch folder, and
    /// a photo made for each test.
    /// </summary>
    public static class TestFiles
    {
        /// <summary>
        /// Computed once, when the class is first used.
        /// </summary>
        public static readonly string Root = FindRoot();
        public static readonly string Out = Path.Combine(Root, "out") + "/";
        public static readonly string TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TorvaVikTemp";

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Torvavik.slnx")))
            {
                // TrimEnd drops the trailing slash that BaseDirectory carries; without it,
                // GetDirectoryName would return the same folder and the loop would not move up.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        public static string NewFolder()
        {
            // A GUID in N format gives a unique name without hyphens. These folders are left in
            // place after the test.
            string dir = Path.Combine(Path.GetTempPath(), "torvavik-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Also makes sure the shared TempFolder exists, since the settings test writes a file
            // into it.
            Directory.CreateDirectory(TempFolder);
            return dir;
        }

        /// <summary>
        /// A gradient with a dark square: every filter has something to change.
        /// </summary>
        public static string Photo(string dir, int width = 160, int height = 120, string name = "photo.jpg")
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bmp = new Bitmap(width, height))
            {
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        // Red runs from 60 to 209 across a 160-pixel width (60 + 159*150/160 with
                        // integer division), green from 80 down the height, and blue stays at 120.
                        bmp.SetPixel(x, y, Color.FromArgb(60 + x * 150 / width, 80 + y * 120 / height, 120));
                    }
                }
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The black square starts a quarter of the way in and is a quarter of each
                    // side: 40,30 with size 40 by 30 on a 160 by 120 photo.
                    g.FillRectangle(Brushes.Black, width / 4, height / 4, width / 4, height / 4);
                }
                // JPEG is lossy, so the saved pixels differ slightly from the ones set above.
                bmp.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        public static Size SizeOf(string path)
        {
            // Disposing the image releases its hold on the file before the test overwrites or
            // compares it.
            using (Image image = Image.FromFile(path))
            {
                return image.Size;
            }
        }

        /// <summary>
        /// Mean absolute difference per channel between two images of the same size.
        /// </summary>
        public static double Difference(string a, string b)
        {
            using (Bitmap first = new Bitmap(a))
            using (Bitmap second = new Bitmap(b))
            {
                double sum = 0;
                // Every fourth pixel in each direction is sampled, and the second image must be at
                // least as large as the first or GetPixel throws.
                for (int x = 0; x < first.Width; x += 4)
                {
                    for (int y = 0; y < first.Height; y += 4)
                    {
                        Color p = first.GetPixel(x, y), q = second.GetPixel(x, y);
                        sum += Math.Abs(p.R - q.R) + Math.Abs(p.G - q.G) + Math.Abs(p.B - q.B);
                    }
                }
                // The divisor counts the samples, rounded up per axis: a 160 by 120 image gives 40
                // times 30 samples of 3 channels each.
                return sum / (3.0 * ((first.Width + 3) / 4) * ((first.Height + 3) / 4));
            }
        }

        /// <summary>
        /// Runs a program of out/ under Mono from out/, as its users do, and returns its output.
        /// </summary>
        public static string Run(string exe, string arguments, string lang = "en_US.UTF-8")
        {
            // Arguments are appended as given, so callers quote paths themselves.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                WorkingDirectory = Path.GetDirectoryName(exe),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // LC_ALL overrides the other locale variables, so setting both makes the program see
            // only the requested language.
            info.EnvironmentVariables["LANG"] = lang;
            info.EnvironmentVariables["LC_ALL"] = lang;
            using (Process process = Process.Start(info))
            {
                // Standard error is appended to standard output so that a failed exit-code assert
                // shows both.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit fails the test, with the captured output as the message.
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }
    }
}
