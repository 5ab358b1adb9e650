/*
 * Holds two plain data classes with no behavior of their own. Their property initializers supply
 * values for anything a caller leaves unset, so a new instance is always fully populated.
 */
using Imazen.WebP;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    /// <summary>
    /// A new instance starts out reporting success (code 200, description "OK") until a caller
    /// assigns other values to StatucCode and StatusDescr.
    /// </summary>
    public class RetPath
    {
        public string Path { get; set; }
        public string OriginalPath { get; set; }
        public string InputParameters { get; set; }
        /// <summary>
        /// Starts as an empty string, not null, so reading it before assignment gives "".
        /// </summary>
        public string FolderName { get; set; } = "";
        public int StatucCode { get; set; } = 200;
        public string StatusDescr { get; set; } = "OK";
    }
   

    /// <summary>
    /// Groups image adjustment settings, each with its own default, so a caller only needs to set
    /// the values it wants to change.
    /// </summary>
    public class DranerexParams
    {
        /// <summary>
        /// All four string properties start as "", so none is null on a new instance.
        /// </summary>
        public string TempEnhancedPath { get; set; } = "";
        public string FolderName { get; set; } = "";
        public string Name { get; set; } = "";
        public string Content { get; set; } = "";
        public int resizeMaxWidth { get; set; } = 2400;
        /// <summary>
        /// Denoise, hdr, autolevel, sharp and tweak all default to true.
        /// </summary>
        public bool denoise { get; set; } = true;
        public double redeyeval { get; set; } = 1.9;
        public bool hdr { get; set; } = true;
        public double hdrbr { get; set; } = 0.5;
        public bool autolevel { get; set; } = true;
        public double autolevelvalue { get; set; } = 1;
        public int autolevelsMode { get; set; } = 1;
        public int sharpMode { get; set; } = 2;
        public bool sharp { get; set; } = true;
        public int sharpv { get; set; } = 1;
        public bool tweak { get; set; } = true;
        public double satVal { get; set; } = 0.98;
        public double brightVal { get; set; } = -2;
        public double contVal { get; set; } = 1;
        public int highlightVal { get; set; } = 75;
        public int highlightVal2 { get; set; } = 265;

        public int jpegquality { get; set; } = 94;
        public string format { get; set; } = "jpg";

        /// <summary>
        /// From here on, each switch defaults to false and each number to zero, except deblurVal
        /// (15) and deblurSize (80).
        /// </summary>
        public int uploadType { get; set; } = 0;
        public int rotation { get; set; } = 0;
        public bool resize { get; set; } = false;
        public bool redeye { get; set; } = false;
        public double hueVal { get; set; } = 0;
        public bool autogamma { get; set; } = false;
        public bool highlight { get; set; } = false;
        public int flipX { get; set; } = 0;
        public int flipY { get; set; } = 0;
        /// <summary>
        /// The four crop values all start at zero.
        /// </summary>
        public int xCrop { get; set; } = 0;
        public int yCrop { get; set; } = 0;
        public int wCrop { get; set; } = 0;
        public int hCrop { get; set; } = 0;
        public bool addInitialRotation { get; set; } = false;
        public bool isDemoPage { get; set; } = false;
        public int retType { get; set; } = 0;
        public bool deblur { get; set; } = false;
        public int deblurVal { get; set; } = 15;
        public int deblurSize { get; set; } = 80;
    }


}
