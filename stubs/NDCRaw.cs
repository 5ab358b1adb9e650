// Stand-in for the NDCRaw library (not served by any registry): runs the given dcraw for real to
// turn a RAW photo into a TIFF beside it.
using System.Diagnostics;
using System.IO;

namespace NDCRaw
{
    public enum Format
    {
        Tiff
    }

    public class DCRawOptions
    {
        public Format Format { get; set; }
        public string DCRawPath { get; set; }
    }

    public class DCRawResult
    {
        public string OutputFilename { get; set; }
    }

    public class DCRaw
    {
        private readonly DCRawOptions options;

        public DCRaw(DCRawOptions options)
        {
            this.options = options;
        }

        public DCRawResult Convert(string path)
        {
            ProcessStartInfo info = new ProcessStartInfo(options.DCRawPath, "-T -w \"" + path + "\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
            }
            string output = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + ".tiff");
            if (!File.Exists(output))
            {
                throw new FileNotFoundException("dcraw wrote no TIFF", output);
            }
            return new DCRawResult { OutputFilename = output };
        }
    }
}
