/*
 * Runs the command-line program under Mono as a separate process and checks its console text and
 * the image files it writes. The tests cover help text in the language chosen by switch or locale,
 * help that changes with the config, positional enhancement arguments and a run with no arguments.
 * Each test makes its own scratch folder through TestFiles and reads the product from out/.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace Torvavik.Tests
{
    /// <summary>
    /// TorvavikLine.exe run under Mono from out/, as its users run it.
    /// </summary>
    public class ConsoleTests
    {
        /// <summary>
        /// The program sits in out/ beside its config, and TestFiles.Run starts it from that
        /// folder.
        /// </summary>
        private static readonly string Line = TestFiles.Out + "TorvavikLine.exe";

        [Fact]
        public void HelpSwitchesPickTheirLanguage()
        {
            Assert.Contains("TorvavikLine è una utility", TestFiles.Run(Line, "-h-it"));
            // The explicit English switch wins over the Italian locale passed as LANG and LC_ALL,
            // while a bare "h" on the next line follows the locale.
            Assert.Contains("TorvavikLine is a command line utility", TestFiles.Run(Line, "HELP-EN", "it_IT.UTF-8"));
            Assert.Contains("TorvavikLine è una utility", TestFiles.Run(Line, "h", "it_IT.UTF-8"));
            string english = TestFiles.Run(Line, "-help");
            Assert.Contains("TorvavikLine is a command line utility", english);
            // With deblurPro at 0 the deblur parameters stay hidden.
            Assert.DoesNotContain("deblur(optional", english);
        }

        [Fact]
        public void HelpShowsDeblurLinesWhenDeblurProIsSet()
        {
            string dir = TestFiles.NewFolder();
            // The program and the libraries it loads are copied into a fresh folder, so the edited
            // config never changes the one in out/.
            foreach (string file in new[] { "TorvavikLine.exe", "Torvavik.dll", "Stubs.dll", "log4net.dll" })
            {
                File.Copy(TestFiles.Out + file, Path.Combine(dir, file));
            }
            // Replace matches only this exact attribute text. If the shipped config spells it
            // differently, nothing changes and the asserts below fail.
            string config = File.ReadAllText(Line + ".config").Replace("key=\"deblurPro\" value=\"0\"", "key=\"deblurPro\" value=\"1\"");
            File.WriteAllText(Path.Combine(dir, "TorvavikLine.exe.config"), config);

            string help = TestFiles.Run(Path.Combine(dir, "TorvavikLine.exe"), "h-en");
            Assert.Contains("[deblur] [deblurVal]", help);
            Assert.Contains("deblurVal(optional", help);
        }

        [Fact]
        public void EnhancesWithPositionalArgumentsAndKeepsDefaultsForBadValues()
        {
            string dir = TestFiles.NewFolder();
            string photo = TestFiles.Photo(dir);

            // Run passes arguments unquoted, so the path is wrapped in quotes here.
            Assert.Contains("Wait and relax", TestFiles.Run(Line, "\"" + photo + "\""));
            Assert.True(File.Exists(Path.Combine(dir, "photo_enhance_vers1.jpg")));
            Assert.True(File.Exists(Path.Combine(dir, "photo_enhance_vers2.jpg")));

            // version 1, rotation 90, no resize, no denoise.
            TestFiles.Run(Line, "\"" + photo + "\" \"" + dir + "/turned.png\" 1 90 0 2400 0");
            // Rotating the 160 by 120 photo by 90 degrees swaps its sides.
            Assert.Equal(new Size(120, 160), TestFiles.SizeOf(Path.Combine(dir, "turned_vers1.png")));
            Assert.False(File.Exists(Path.Combine(dir, "turned_vers2.png")));

            // 45 is no accepted rotation and " 2" no plain version: both keep their defaults.
            TestFiles.Run(Line, "\"" + photo + "\" \"" + dir + "/kept.png\" \" 2\" 45 0 2400 0");
            // The sides are not swapped, so rotation fell back to none, and the second file shows
            // the version default makes both versions.
            Assert.Equal(new Size(160, 120), TestFiles.SizeOf(Path.Combine(dir, "kept_vers1.png")));
            Assert.True(File.Exists(Path.Combine(dir, "kept_vers2.png")));
        }

        [Fact]
        public void NoArgumentsExitsSilently()
        {
            // Run also asserts exit code 0, so this checks for a clean exit as well as empty
            // output.
            Assert.Equal("", TestFiles.Run(Line, ""));
        }
    }
}
