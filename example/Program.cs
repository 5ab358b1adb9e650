using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TorvavikExample
{
    /// <summary>
    /// Example of the library calls that no program makes: TorvavikExample.exe photo.jpg writes
    /// photo_adjust_vers1.jpg (FilterAdjust) and photo_sharpen.jpg (Sharpen) beside the photo.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: TorvavikExample.exe photo.jpg");
                return 1;
            }
            string photo = Path.GetFullPath(args[0]);
            string stem = Path.Combine(Path.GetDirectoryName(photo), Path.GetFileNameWithoutExtension(photo));

            // Brightness +20, contrast 1.1, saturation 1.2, keeping the photo's own EXIF.
            bool adjusted = Torvavik.Torvavik.FilterAdjust(photo, photo, stem + "_adjust.jpg", 0, 1.2, 20, 1.1);
            Console.WriteLine("FilterAdjust: " + (adjusted ? stem + "_adjust_vers1.jpg" : "failed"));

            using (Bitmap sharpened = Torvavik.Torvavik.Sharpen(new Bitmap(photo), 0.5))
            {
                sharpened.Save(stem + "_sharpen.jpg", ImageFormat.Jpeg);
            }
            Console.WriteLine("Sharpen: " + stem + "_sharpen.jpg");
            return adjusted ? 0 : 1;
        }
    }
}
