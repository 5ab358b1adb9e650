// Stand-in for the ImageResizer library (not served by any registry): the members the project
// calls, doing the resizing and encoding for real with GDI+.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace ImageResizer
{
    /// <summary>
    /// Settings parsed from a query string such as "width=800" or "format=jpg&amp;quality=94".
    /// </summary>
    public class ResizeSettings
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ResizeSettings(string query)
        {
            foreach (string pair in (query ?? "").TrimStart('?').Split('&'))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                if (parts.Length == 2)
                {
                    values[parts[0].Trim()] = parts[1].Trim();
                }
            }
        }

        internal int Get(string key, int fallback)
        {
            int value;
            return values.ContainsKey(key) && int.TryParse(values[key], out value) ? value : fallback;
        }

        internal string Format
        {
            get { return values.ContainsKey("format") ? values["format"].ToLowerInvariant() : null; }
        }
    }

    public class ImageBuilder
    {
        public static ImageBuilder Current { get; } = new ImageBuilder();

        /// <summary>
        /// Returns a new bitmap scaled to the requested width and/or height, keeping the aspect
        /// ratio when only one side is given.
        /// </summary>
        public Bitmap Build(Image image, ResizeSettings settings)
        {
            int width = settings.Get("width", 0);
            int height = settings.Get("height", 0);
            if (width <= 0 && height <= 0)
            {
                width = image.Width;
                height = image.Height;
            }
            else if (width <= 0)
            {
                width = Math.Max(1, (int)Math.Round(image.Width * (double)height / image.Height));
            }
            else if (height <= 0)
            {
                height = Math.Max(1, (int)Math.Round(image.Height * (double)width / image.Width));
            }
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }

        /// <summary>
        /// Writes the (resized) image to path as JPEG (with its quality) or PNG.
        /// </summary>
        public void Build(Image image, string path, ResizeSettings settings)
        {
            string format = settings.Format ?? Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
            using (Bitmap result = Build(image, settings))
            {
                if (format == "png")
                {
                    result.Save(path, ImageFormat.Png);
                }
                else if (format == "bmp")
                {
                    result.Save(path, ImageFormat.Bmp);
                }
                else
                {
                    ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                    EncoderParameters parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)settings.Get("quality", 90));
                    result.Save(path, jpeg, parameters);
                }
            }
        }
    }
}
