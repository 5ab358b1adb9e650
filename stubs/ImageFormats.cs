// Stand-in for the DmitryBrant.ImageFormats library (not served by any registry): each reader's
// Load decodes its format for real through ImageMagick.
using System.Drawing;
using Stubs;

namespace DmitryBrant.ImageFormats
{
    public static class PnmReader { public static Bitmap Load(string path) { return Magick.Decode(path); } }
    public static class TgaReader { public static Bitmap Load(string path) { return Magick.Decode("tga:" + path); } }
    public static class PcxReader { public static Bitmap Load(string path) { return Magick.Decode("pcx:" + path); } }
    public static class SgiReader { public static Bitmap Load(string path) { return Magick.Decode("sgi:" + path); } }
    public static class RasReader { public static Bitmap Load(string path) { return Magick.Decode("sun:" + path); } }
    public static class DicomReader { public static Bitmap Load(string path) { return Magick.Decode("dcm:" + path); } }
    public static class XpmReader { public static Bitmap Load(string path) { return Magick.Decode("xpm:" + path); } }
    public static class CutReader { public static Bitmap Load(string path) { return Magick.Decode("cut:" + path); } }
}
