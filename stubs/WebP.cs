// Stand-in for the Imazen.WebP library (not served by any registry): decodes WebP for real
// through ImageMagick.
using System;
using System.Drawing;
using Stubs;

namespace Imazen.WebP
{
    public class SimpleDecoder
    {
        public Bitmap DecodeFromBytes(byte[] data, long length)
        {
            byte[] input = new byte[length];
            Array.Copy(data, input, length);
            return Magick.Decode("webp:-", input);
        }
    }
}
