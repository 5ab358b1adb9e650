// Helper of the stand-ins: hands image decoding on to Debian's ImageMagick (`convert`).
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;

namespace Stubs
{
    public static class Magick
    {
        /// <summary>
        /// Decodes source (a path, with an optional "format:" prefix, or "-" for input) into a
        /// bitmap that holds no stream or file open.
        /// </summary>
        public static Bitmap Decode(string source, byte[] input = null)
        {
            ProcessStartInfo info = new ProcessStartInfo("convert", "\"" + source + "[0]\" png:-")
            {
                UseShellExecute = false,
                RedirectStandardInput = input != null,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(info))
            using (MemoryStream output = new MemoryStream())
            {
                Task writer = Task.FromResult(0);
                if (input != null)
                {
                    writer = Task.Run(() =>
                    {
                        process.StandardInput.BaseStream.Write(input, 0, input.Length);
                        process.StandardInput.Close();
                    });
                }
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                writer.Wait();
                if (process.ExitCode != 0 || output.Length == 0)
                {
                    throw new IOException("Cannot decode " + source);
                }
                output.Position = 0;
                using (Image decoded = Image.FromStream(output))
                {
                    return new Bitmap(decoded);
                }
            }
        }
    }
}
