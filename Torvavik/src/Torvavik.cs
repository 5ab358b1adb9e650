using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Configuration;
using System.Linq;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ImageResizer;
using DmitryBrant.ImageFormats;
using Imazen.WebP;
using NDCRaw;

namespace Torvavik
{
    /// <summary>
    /// Library for filtering a photo
    /// </summary>
    public class Torvavik
    {

        /// <summary>
        /// Public method for filtering an image located on a physical directory
        /// </summary>
        /// <param name="filename">Path and filename of the original photo for filtering</param>
        /// <param name="outputfile">Path and filename of the filtered output photo (it is not necessary to fill unless you want to have a particular filename). 
        /// The version suffix is added automatically.</param>
        /// <param name="version">Version (1, 2 or 3) of the algoritm for filtering the photo</param>
        /// <param name="rotation">Initial rotation in degrees of the photo before the elaboration</param>
        /// <param name="resize">Indicates if resize should be made before beginning the filtration</param>
        /// <param name="resizeMaxWidth">HD image width that is maintained even if the image is larger</param>
        /// <param name="denoise">Indicates that you want a Denoise filtering</param>
        /// <param name="redeye">Indicates that you want a RedEye filtering</param>
        /// <param name="redeyeval">RedEye sensitivity</param>
        /// <param name="hdr">Indicates that you want an HDR filtering</param>
        /// <param name="hdrbr">HDR sensitivity</param>
        /// <param name="autolevel">Indicates that you want an Autolevel filtering</param>
        /// <param name="autolevelvalue">AutoLevel sensitivity</param>
        /// <param name="sharp">Indicates that you want a Sharpen filtering</param>
        /// <param name="sharpv">Sharpen sensitivity (1 = weak, 2 = medium, 3 = strong)</param>
        /// <param name="tweak">Indicates that you want an advanced filtering for adjusting your colors</param>
        /// <param name="hueVal">Value hue is related to the color in its pure form as in the spectrum or color wheel.</param>
        /// <param name="satVal">Value Saturation describes the amount of gray in a particular color. Low saturation tends towards gray.</param>
        /// <param name="brightVal">Brightness sets the overall brightness of the entire image</param>
        /// <param name="contVal">Contrast sets the overall contrast of the entire image</param>
        /// <param name="autogamma">Indicates that you want an Automatic Gamma filtering</param>
        /// <param name="highlight">Indicates that you want a Highlight filtering</param>
        /// <param name="highlightVal">Value that set light balance</param>
        /// <param name="highlightVal2">Value that set dark balance</param>
        /// <param name="autolevelsMode">Autolevel mode (0 or 1)</param>
        /// <param name="sharpMode">Sharpen mode (with denoise, 1 applies the sharpening after the denoise)</param>
        /// <param name="deblur">Indicates that you want a Deblur filtering</param>
        /// <param name="deblurVal">Value that set deblur aggressive</param>
        /// <param name="deblurSize">Value that set deblur size (0-100)</param>
        /// <param name="addInitialRotation">Indicates if the image has an initial rotation; this is used when the incoming image has no Side property in EXIF, but the image itself is rotated (as pasted by the scanner)</param>
        /// <param name="flipX">Horizontal flip of the photo, maintaining the rotation</param>
        /// <param name="flipY">Vertical rotation of the photo, maintaining the rotation</param>
        /// <param name="xCrop">Initial X position of the crop in pixel (0 position implies no crop).
        /// X position is relative to the starting photo (without initial rotation); this means that the rotation is applied at the end of the corps process</param>
        /// <param name="yCrop">Initial Y position of the crop in pixel (0 position implies no crop).
        /// Y position is relative to the starting photo (without initial rotation); this means that the rotation is applied at the end of the corps process</param>
        /// <param name="wCrop">Width of the crop in pixel (0 width implies no crop)</param>
        /// <param name="hCrop">Height of the crop in pixel (0 height implies no crop)</param>
        /// <param name="jpegquality">Jpeg quality of the output file. 0=min, 100=max. -1 for not specified</param>
        /// <param name="tempfolder">Subfolder of the main temp folder that should be used for putting intermediate files of the elaboration</param>
        /// <param name="executionpath">Path of the application making the execution</param>
        /// <param name="denoisePro">Indicates if the algorithm used for the denoise is a PRO one or the demo because unavailable for the client</param>
        /// <param name="deblurPro">Deblur algorithm: 0 = built-in, 1 = Refocus, 2 = EasyPhotoUnblur</param>
        /// <returns>Return true or false, depending on whether the procedure has ended correctly or not</returns>
        public static bool Filter(string filename, string outputfile = "", int version = 0, int rotation = 0, 
            bool resize = false, int resizeMaxWidth = 2400, bool denoise = true, bool redeye = false, 
            double redeyeval = 1.9, bool hdr = true, double hdrbr = 0.5, bool autolevel = true, double autolevelvalue = 1, 
            bool sharp = true, int sharpv = 1, bool tweak = true, 
            double hueVal = 0, double satVal = 0.98, double brightVal = -2, double contVal = 1, bool autogamma = false, bool highlight = false,
            int highlightVal = 75, int highlightVal2 = 265, int autolevelsMode = 1, int sharpMode = 2, 
            bool deblur = false, int deblurVal = 15, int deblurSize = 80, 
            bool addInitialRotation = false, int flipX = 0, int flipY = 0, int xCrop = 0, int yCrop = 0, int wCrop = 0, int hCrop = 0,
            int jpegquality = 94, string tempfolder = "", string executionpath = "", bool denoisePro = false, int deblurPro = 0)
        {
            // A blank or null filename returns false at once, so no file is read or written.
            if (!string.IsNullOrWhiteSpace(filename))
            {
                //Init versions
                if (version == 0)
                {
                    // Version 0 means "not chosen": it becomes 3, which runs both passes, unless
                    // the settings file below names 1, 2 or 3.
                    version = 3;
                    // This temp path does not add tempfolder, unlike FilterPrivate and
                    // FilterAdjustPrivate, so the version file is always looked up in the root
                    // temp folder.
                    string sDefaultTempPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TorvaVikTemp";
                    string tempPath = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? sDefaultTempPath : ConfigurationManager.AppSettings["TempPath"].Trim();
                    // When the file is absent the version stays 3.
                    if (File.Exists(tempPath + "/TorvavikSettingsDefinitiveVersion.ini"))
                    {
                        using (StreamReader strReader = new StreamReader(tempPath + "/TorvavikSettingsDefinitiveVersion.ini"))
                        {
                            // Only the first line is read; it is split on ';' into key=value
                            // pairs, and the first pair with key "version" and value 1, 2 or 3
                            // wins. For example, "mode=a;version=2" yields "2", while "version=5"
                            // yields null and leaves the version at 3.
                            string property = strReader.ReadLine().Split(';').ToList().Where(x => x.Split('=')[0] == "version" && (x.Split('=')[1].Trim() == "1" || x.Split('=')[1].Trim() == "2" || x.Split('=')[1].Trim() == "3")).Select(y => y.Split('=')[1].Trim()).FirstOrDefault();
                            if (!string.IsNullOrWhiteSpace(property))
                            {
                                int num = 0;
                                // NumberStyles.None accepts plain digits only; the filter above
                                // has already limited the text to 1, 2 or 3, so the parse succeeds
                                // whenever property is set.
                                if (int.TryParse(property.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out num))
                                {
                                    version = num;
                                }
                            }
                        }
                    }
                }
                //End version



                string outputfile1 = "";
                // Both names are always built, even when only one version runs, because the
                // version chosen decides later which of them is used.
                string outputfile2 = "";

                // With no outputfile, both results are placed beside the input file and named from
                // it.
                if (string.IsNullOrWhiteSpace(outputfile))
                {
                    string extfile = Path.GetExtension(filename);
                    // Only .bmp and .png keep their own extension (compared without regard to
                    // case); every other input extension, or none, produces a .jpg output. For
                    // example, "scan.TIFF" gives ".jpg" and "a.PNG" gives ".png".
                    if (!string.IsNullOrWhiteSpace(extfile) && extfile.Trim().ToLower() == ".bmp")
                    {
                        extfile = ".bmp";
                    }
                    else if (!string.IsNullOrWhiteSpace(extfile) && extfile.Trim().ToLower() == ".png")
                    {
                        extfile = ".png";
                    }
                    else
                    {
                        extfile = ".jpg";
                    }
                    // The culture name is tested by its prefix, so "it-IT" and "it-CH" both pick
                    // the Italian suffix, and any other culture picks the English one.
                    if (System.Threading.Thread.CurrentThread.CurrentCulture.ToString().ToLower().StartsWith("it"))
                    {
                        // For example, "C:/p/cat.png" in an Italian culture becomes
                        // "C:/p/cat_migliora_vers1.png" and "C:/p/cat_migliora_vers2.png".
                        outputfile1 = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_migliora_vers1" + extfile);
                        outputfile2 = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_migliora_vers2" + extfile);
                    }
                    else
                    {
                        // For example, "C:/p/cat.nef" becomes "C:/p/cat_enhance_vers1.jpg",
                        // because only bmp and png keep their extension.
                        outputfile1 = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_enhance_vers1" + extfile);
                        outputfile2 = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_enhance_vers2" + extfile);
                    }
                }
                else
                {
                    // The same extension rule as above is applied to the caller's output name
                    // instead of the input name.
                    string extfile = Path.GetExtension(outputfile);
                    if (!string.IsNullOrWhiteSpace(extfile) && extfile.Trim().ToLower() == ".bmp")
                    {
                        extfile = ".bmp";
                    }
                    else if (!string.IsNullOrWhiteSpace(extfile) && extfile.Trim().ToLower() == ".png")
                    {
                        extfile = ".png";
                    }
                    else
                    {
                        extfile = ".jpg";
                    }
                    // The version suffix is inserted before the extension. For example,
                    // "out/pic.tiff" gives "out/pic_vers1.jpg" and "out/pic_vers2.jpg".
                    outputfile1 = Path.Combine(Path.GetDirectoryName(outputfile), Path.GetFileNameWithoutExtension(outputfile) + "_vers1" + extfile);
                    outputfile2 = Path.Combine(Path.GetDirectoryName(outputfile), Path.GetFileNameWithoutExtension(outputfile) + "_vers2" + extfile);
                }

                //Work Image Version 1 
                bool returnStatus1 = true;
                // Version 1, alone or as part of 3, runs with every caller setting unchanged.
                if (version == 1 || version == 3)
                {
                    returnStatus1 = FilterPrivate(filename, outputfile1, rotation, resize, resizeMaxWidth, denoise, redeye, redeyeval, hdr, hdrbr, autolevel, autolevelvalue, sharp, sharpv, tweak, hueVal, satVal, brightVal, contVal, autogamma, highlight, highlightVal, highlightVal2, autolevelsMode, sharpMode, deblur, deblurVal, deblurSize, addInitialRotation, flipX, flipY, xCrop, yCrop, wCrop, hCrop, jpegquality, tempfolder, executionpath, denoisePro, deblurPro);
                }

                //Work Image Version 2 
                bool returnStatus2 = true;
                if (version == 2 || version == 3)
                {
                    // The version 2 pass is the same call with denoise and sharp forced to false,
                    // so the denoiser never runs and the equalizer sharpen flag depends only on
                    // the built-in deblur.
                    returnStatus2 = FilterPrivate(filename, outputfile2, rotation, resize, resizeMaxWidth, false, redeye, redeyeval, hdr, hdrbr, autolevel, autolevelvalue, false, sharpv, tweak, hueVal, satVal, brightVal, contVal, autogamma, highlight, highlightVal, highlightVal2, autolevelsMode, sharpMode, deblur, deblurVal, deblurSize, addInitialRotation, flipX, flipY, xCrop, yCrop, wCrop, hCrop, jpegquality, tempfolder, executionpath, denoisePro, deblurPro);
                }

                // Both passes have already run by this point, so the non-short-circuit & changes
                // nothing. A skipped pass counts as true, so a version outside 1–3 (for example 4)
                // runs nothing and returns true.
                return (returnStatus1) & (returnStatus2);
            }
            // Reached only when filename is blank.
            return false;
        }


        /// <summary>
        /// Public method for filtering an image WITH Exif information but WITHOUT HDR and Autolevel filter. 
        /// The file version 1 is generated
        /// </summary>
        /// <param name="exiffilename">Path and filename of the original photo (WITH Exif information). The photo will be used only for Exif</param>
        /// <param name="tempfilename">Path and filename of the original photo for filtering (WITHOUT EXIF information)</param>
        /// <param name="outputfile">Path and filename of the filtered output photo (required). The file version is always 1 and you only specify the filename/path without indicating the output version</param>
        /// <param name="hueVal">Value hue is related to the color in its pure form as in the spectrum or color wheel.</param>
        /// <param name="satVal">Value Saturation describes the amount of gray in a particular color. Low saturation tends towards gray.</param>
        /// <param name="brightVal">Brightness sets the overall brightness of the entire image</param>
        /// <param name="contVal">Contrast sets the overall contrast of the entire image</param>
        /// <param name="jpegquality">Jpeg quality of the output file em. 0=min, 100=max. -1 for not specified</param>
        /// <param name="tempfolder">Subfolder of the main temp folder that should be used for putting intermediate files of the elaboration</param>
        /// <param name="executionpath">Path of the application making the execution</param>
        /// <returns>Return true or false, depending on whether the procedure has ended correctly or not</returns>
        public static bool FilterAdjust(string exiffilename, string tempfilename, string outputfile = "",
            double hueVal = 0, double satVal = 1, double brightVal = 0, double contVal = 1, 
            int jpegquality = 94, string tempfolder = "", string executionpath = "")
        {
            // All three paths are required here; unlike Filter, there is no default output name.
            if (!string.IsNullOrWhiteSpace(exiffilename) && !string.IsNullOrWhiteSpace(tempfilename) && !string.IsNullOrWhiteSpace(outputfile))
            {
                string outputfile1 = "";
                string extfile = Path.GetExtension(outputfile);
                if (!string.IsNullOrWhiteSpace(extfile) && extfile.Trim().ToLower() == ".bmp")
                {
                    extfile = ".bmp";
                }
                else if (!string.IsNullOrWhiteSpace(extfile) && extfile.Trim().ToLower() == ".png")
                {
                    extfile = ".png";
                }
                else
                {
                    extfile = ".jpg";
                }
                // Only a "_vers1" file is produced. For example, "out/a.jpeg" becomes
                // "out/a_vers1.jpg".
                outputfile1 = Path.Combine(Path.GetDirectoryName(outputfile), Path.GetFileNameWithoutExtension(outputfile) + "_vers1" + extfile);
                // The result is the private method's status, which is false on any caught failure.
                return FilterAdjustPrivate(exiffilename, tempfilename, outputfile1, hueVal, satVal, brightVal, contVal, jpegquality, tempfolder, executionpath); 
            }
            return false;
        }







        #region "Private"

        /// <summary>
        /// Copies sourceRectangle, in pixels, into a new bitmap of the destination size. With no
        /// destination, the target is placed at the origin with the source size, so the copy is a
        /// plain crop with no scaling. A destination of another size would stretch the region. The
        /// caller owns and disposes both images.
        /// </summary>
        public static Bitmap CropImage(Image originalImage, Rectangle sourceRectangle, Rectangle? destinationRectangle = null)
        {
            if (!destinationRectangle.HasValue)
            {
                destinationRectangle = new Rectangle(Point.Empty, sourceRectangle.Size);
            }

            // The new bitmap uses the Bitmap default pixel format, not the source's, and its size
            // comes only from the destination rectangle.
            var croppedImage = new Bitmap(destinationRectangle.Value.Width, destinationRectangle.Value.Height);
            using (var grp = Graphics.FromImage(croppedImage))
            {
                // Parts of sourceRectangle outside the original image come out transparent in the
                // new bitmap.
                grp.DrawImage(originalImage, destinationRectangle.Value, sourceRectangle, GraphicsUnit.Pixel);
            }
            return croppedImage;
        }

        /// <summary>
        /// Linear search of the installed GDI+ encoders for an exact MIME type string; it returns
        /// null when none matches, which makes the later Save calls fail.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                // The match is exact and case-sensitive, so callers pass "image/bmp", "image/png"
                // or "image/jpeg".
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// Copies the source photo's EXIF items into an already-written output file, forcing
        /// orientation to normal. A failure that leaves the output file in place is swallowed, so
        /// callers report success even when the metadata step did not happen; one that lost the
        /// file is thrown on, so that they report the failure.
        /// </summary>
        public static void WriteNewDescriptionInImage(string Filename, string encoder, PropertyItem[] PropertyItems)
        {
            // A missing or unparsable keepTempFile setting leaves false, so the temp copy is
            // deleted and the collector is forced.
            bool keeptempfile = false;
            bool.TryParse(ConfigurationManager.AppSettings["keepTempFile"], out keeptempfile);
            try
            {
                // A null or empty array leaves the file untouched and returns normally.
                if (PropertyItems != null && PropertyItems.Count() > 0)
                {
                    Image imgNew;
                    // The value 1 is written as a 16-bit little-endian value: the first byte holds
                    // it and the second is zero.
                    byte[] normalOrientation = new byte[2] { 1, 0 };

                    // The rewrite goes through a sibling ".temp" file because the original cannot
                    // be overwritten while an Image loaded from it still holds it open.
                    string fileNameOutput = Filename + ".temp";
                    EncoderParameters encoderParams = new EncoderParameters(1);
                    ImageCodecInfo codecInfo = GetEncoderInfo(encoder);
                    EncoderParameter parameter;

                    // Image.FromFile keeps the file locked until the image is disposed and
                    // collected, which is why the later steps dispose it and call GC.Collect
                    // before deleting.
                    imgNew = Image.FromFile(Filename);

                    foreach (var pitem in PropertyItems)
                    {
                        // Ids 274, 20521 and 20507 are left out of the copy; 274 (EXIF
                        // orientation) and 20521 are written below with value 1, so the stored
                        // pixels are treated as already upright.
                        if (pitem.Id != 274 && pitem.Id != 20521 && pitem.Id != 20507)
                        {
                            imgNew.SetPropertyItem(pitem);
                        }
                    }

                    // The first element of the caller's array is reused as the carrier item, so
                    // the caller's array is changed in place.
                    PropertyItems[0].Id = 274;
                    PropertyItems[0].Type = 3;
                    PropertyItems[0].Len = 2;
                    PropertyItems[0].Value = normalOrientation;
                    imgNew.SetPropertyItem(PropertyItems[0]);

                    // The same carrier item is reused with a new Id, which works because
                    // SetPropertyItem has already stored the previous values in the image.
                    PropertyItems[0].Id = 20521;
                    PropertyItems[0].Type = 3;
                    PropertyItems[0].Len = 2;
                    PropertyItems[0].Value = normalOrientation;
                    imgNew.SetPropertyItem(PropertyItems[0]);

                    fileNameOutput = Filename + ".temp";
                    // The first save rotates by 90 degrees and the second save below rotates by
                    // 270, so the pixels end in the original orientation while being re-encoded
                    // with the new metadata.
                    parameter = new EncoderParameter(Encoder.Transformation, (long)EncoderValue.TransformRotate90);
                    encoderParams.Param[0] = parameter;

                    // An encoder that does not accept the Transformation parameter, or a null
                    // codecInfo, throws here; the original file still exists, so the catch
                    // swallows the error.
                    imgNew.Save(fileNameOutput, codecInfo, encoderParams);
                    imgNew.Dispose();
                    imgNew = null;

                    if (!keeptempfile)
                    {
                        // The forced collection runs only when temp files are not kept, to release
                        // the file handle before the delete below.
                        GC.Collect();
                    }

                    // The original is deleted before its replacement is written; if the save below
                    // then fails, the file is missing and the catch rethrows.
                    File.Delete(Filename);
                    imgNew = Image.FromFile(fileNameOutput);

                    parameter = new EncoderParameter(Encoder.Transformation, (long)EncoderValue.TransformRotate270);
                    encoderParams.Param[0] = parameter;

                    // The reloaded temp image is saved back under the original name with the
                    // opposite rotation.
                    imgNew.Save(Filename, codecInfo, encoderParams);
                    imgNew.Dispose();
                    imgNew = null;
                    if (!keeptempfile)
                    {
                        GC.Collect();
                        // The ".temp" copy is kept when keepTempFile is true, which also skips the
                        // collection that would free its handle.
                        File.Delete(fileNameOutput);
                    }
                }
            }
            catch
            {
                // A failure is swallowed whenever the output file still exists, whatever step
                // failed.
                if (!File.Exists(Filename))
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Sharpens with a 5×5 kernel blended against the original pixel by strength and returns a
        /// new bitmap. The passed image is disposed by the using block, so callers must not use it
        /// afterwards. It returns null when the image is not a Bitmap.
        /// </summary>
        public static Bitmap Sharpen(Image image, double strength)
        {
            using (Bitmap bmp = image as Bitmap)
            {
                if (bmp != null)
                {
                    // Pixels are read from and written to this clone, which the method returns;
                    // the input is only used for its size.
                    Bitmap temp = bmp.Clone() as Bitmap;

                    int width = image.Width;
                    int height = image.Height;

                    // The kernel sums to 16 (sixteen outer cells of −1, eight cells of 2 and a
                    // centre of 16), so dividing by 16 keeps flat areas at their level.
                    double[,] filter = new double[,]
                    {
                        { -1, -1, -1, -1, -1 },
                        { -1,  2,  2,  2, -1 },
                        { -1,  2, 16,  2, -1 },
                        { -1,  2,  2,  2, -1 },
                        { -1, -1, -1, -1, -1 },
                    };


                    // The pixel written is bias × kernel sum + factor × original. On a flat area
                    // of value 100 with strength 0.5: 0.5/16 × 1600 + 0.5 × 100 = 100, so only
                    // edges change. A strength of 0 gives back the original pixel.
                    double factor = 1 - strength;
                    double bias = strength / 16;

                    // Results go to a separate buffer so every kernel reads unmodified neighbours;
                    // writing in place would feed sharpened values into the next pixels.
                    Color[,] result = new Color[image.Width, image.Height];

                    // Lock the bitmap's bits.  
                    if (temp != null)
                    {
                        // The bits are locked as 24 bits per pixel, so each pixel is three bytes
                        // in blue, green, red order, and rows are Stride bytes apart, which can
                        // exceed 3 × width.
                        BitmapData bmpData = temp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                        // Get the address of the first line.
                        int byteCount = bmpData.Stride * height;
                        // The whole locked area, padding included, is copied into a managed array
                        // for indexing.
                        byte[] pixels = new byte[byteCount];

                        // Copy the RGB value into the array.
                        Marshal.Copy(bmpData.Scan0, pixels, 0, byteCount);


                        // A 2-pixel border is skipped, so those edge pixels keep their original
                        // values.
                        for (int offsetX = 2; offsetX < width - 2; offsetX++)
                        {
                            for (int offsetY = 2; offsetY < height - 2; offsetY++)
                            {
                                double red = 0.0;
                                double green = 0.0;
                                double blue = 0.0;

                                for (int filterX = 0; filterX < 5; filterX++)
                                {
                                    for (int filterY = 0; filterY < 5; filterY++)
                                    {
                                        // With offsets from 2 to size−3 the index already lies in
                                        // 0..size−1, so the modulo never changes it.
                                        int imageX = (offsetX - 2 + filterX + width) % width;
                                        int imageY = (offsetY - 2 + filterY + height) % height;
                                        // The byte offset is row × Stride + 3 × column; +2 is red,
                                        // +1 is green, +0 is blue.
                                        int index = (imageY * bmpData.Stride + 3 * imageX);

                                        red += pixels[index + 2] * filter[filterX, filterY];
                                        green += pixels[index + 1] * filter[filterX, filterY];
                                        blue += pixels[index] * filter[filterX, filterY];
                                    }

                                    // The centre pixel offset, used to blend the kernel result
                                    // with the original.
                                    int position = (offsetY * bmpData.Stride + 3 * offsetX);

                                    // Channels are clamped to 0..255 after the cast, so strong
                                    // edges saturate instead of wrapping.
                                    int r = Math.Min(Math.Max((int)(bias * red + factor * pixels[position + 2]), 0), 255);
                                    int g = Math.Min(Math.Max((int)(bias * green + factor * pixels[position + 1]), 0), 255);
                                    int b = Math.Min(Math.Max((int)(bias * blue + factor * pixels[position]), 0), 255);

                                    // This cell is overwritten on each filterX pass; the value
                                    // kept is from the last pass, where the sums cover all 25
                                    // cells.
                                    result[offsetX, offsetY] = Color.FromArgb(r, g, b);
                                }
                            }
                        }




                        // Second pass: the buffered results are copied back into the byte array,
                        // leaving the border bytes unchanged.
                        for (int offsetX = 2; offsetX < width - 2; offsetX++)
                        {
                            for (int offsetY = 2; offsetY < height - 2; offsetY++)
                            {
                                int position = (offsetY * bmpData.Stride + 3 * offsetX);

                                pixels[position + 2] = result[offsetX, offsetY].R;
                                pixels[position + 1] = result[offsetX, offsetY].G;
                                pixels[position] = result[offsetX, offsetY].B;
                            }
                        }
                        // Copy the RGB values back to the bitmap
                        Marshal.Copy(pixels, 0, bmpData.Scan0, byteCount);
                        // Unlock the bits.
                        temp.UnlockBits(bmpData);
                    }

                    // The clone is returned even if LockBits was skipped because the clone was
                    // null.
                    return temp;
                }
            }

            // Reached when the image is not a Bitmap.
            return null;
        }

        /// <summary>
        /// Builds a GDI+ colour matrix that blends each channel between its luminance-weighted grey
        /// and itself, then draws the image through it into a new bitmap of the same size. A
        /// saturation of 1 gives the identity, 0 gives grey, and values above 1 boost colour.
        /// </summary>
        private static Bitmap AdjustSaturation(Bitmap Image, float saturation)
        {
            Bitmap resultBitmap = new Bitmap(Image.Width, Image.Height);
            Graphics graphics = Graphics.FromImage(resultBitmap);
            float redWeight = .308600f;

            float greenWeight = .609400f;
            float blueWeight = .0820f;

            // For example, with saturation 0.98 the red-to-red weight is 0.02 × 0.3086 + 0.98 =
            // 0.986172 and red-to-green is 0.006172; each row still sums to 1 when the weights are
            // added.
            float redToRed = (1 - saturation) * redWeight + saturation;
            float redToGreen = (1 - saturation) * redWeight;
            float redToBlue = (1 - saturation) * redWeight;

            float greenToRed = (1 - saturation) * greenWeight;
            float greenToGreen = ((1 - saturation) * greenWeight) + saturation;
            float greenToBlue = (1 - saturation) * greenWeight;

            float blueToRed = (1 - saturation) * blueWeight;
            float blueToGreen = (1 - saturation) * blueWeight;
            float blueToBlue = ((1 - saturation) * blueWeight) + saturation;


            // GDI+ multiplies the colour as a row vector, so row n gives how source channel n
            // feeds the output red, green and blue; alpha passes through and the last row adds no
            // offset.
            ColorMatrix newColorMatrix = new ColorMatrix(new[]
                {
                    new[] {redToRed, redToGreen, redToBlue, 0.00f, 0.00f},
                    new[] {greenToRed, greenToGreen, greenToBlue, 0.00f, 0.00f},
                    new[] {blueToRed, blueToGreen, blueToBlue, 0.00f, 0.00f},
                    new float[] {0, 0, 0, 1, 0},
                    new float[] {0, 0, 0, 0, 1}
                });

            ImageAttributes newImageAttribs = new ImageAttributes();

            newImageAttribs.SetColorMatrix(newColorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Default);

            // The whole image is drawn through the matrix; the input bitmap is not changed or
            // disposed here.
            graphics.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height),
                                  0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, newImageAttribs);

            newImageAttribs.Dispose();
            graphics.Dispose();

            return resultBitmap;
        }

        /// <summary>
        /// Scales each colour channel by ContrVal and adds BrighVal/255 in the 0..1 colour range,
        /// returning a new bitmap; the input is left to the caller.
        /// </summary>
        private static Bitmap AdjustBrightness(Bitmap Image, int BrighVal, float ContrVal)
        {
            // A brightness of −2 becomes about −0.0078, so each channel drops by about 2 of 255
            // levels; 255 would push every channel to full.
            float fBrightness = BrighVal / 255.0f; // Dichiarazione variabile di Brightness
            Bitmap bitmap = new Bitmap(Image.Width, Image.Height); // Inizializzo la Bitmap
            Graphics g = Graphics.FromImage(bitmap); // Inizializzo la grafica dell'immagine
            // La matrice di trasformazione
            ColorMatrix cmPicture = new ColorMatrix(new float[][]{
                                    new float[] { ContrVal, 0, 0, 0, 0}, // red scaling factor
				                        new float[] { 0, ContrVal, 0, 0, 0}, // green scaling factor
				                        new float[] { 0, 0,  ContrVal, 0, 0}, // blue scaling factor
				                        new float[] { 0, 0,  0,       1, 0}, // alpha scale factor
                                        new float[] { fBrightness, fBrightness, fBrightness, 0,  1}}); // three translations

            // The last matrix row holds the brightness offsets, added after the contrast scaling,
            // so a contrast of 1.2 and a brightness of 10 map 100 to about 130 of 255.
            ImageAttributes attributes = new ImageAttributes(); // Inizializziamo l'attributo necessario per l'adattamento;
            attributes.SetColorMatrix(cmPicture); // Trasformazione dei colori dell'immagine.
            g.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height), 0, 0, 
                Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);  // Disegniamo l'immagine con la trasformazione appena creata
            attributes.Dispose(); // Eliminiamo attributes,
            g.Dispose(); // e g (Graphics) dichiarati precedentemente.
            return bitmap; // Restituisce l'immagine calcolata nella variabile bitmap.
        }

        /// <summary>
        /// Loads pixel data from tempfilename and metadata from exiffilename, applies brightness
        /// and contrast and then saturation, saves in the format given by the output extension and
        /// copies the EXIF items in. Any failure is logged when logProcess is set, and the method
        /// then returns false.
        /// </summary>
        private static bool FilterAdjustPrivate(string exiffilename, string tempfilename, string outputfile = "", 
            double hueVal = 0, double satVal = 1, double brightVal = 0, double contVal = 1, 
            int jpegquality = 94, string tempfolder = "", string executionpath = "")
        {
            bool returnStatus = false;

            bool logProcess = false;
            bool.TryParse(ConfigurationManager.AppSettings["logProcess"], out logProcess);

            bool keeptempfile = false;
            bool.TryParse(ConfigurationManager.AppSettings["keepTempFile"], out keeptempfile);

            if (!string.IsNullOrWhiteSpace(exiffilename) && !string.IsNullOrWhiteSpace(tempfilename) && !string.IsNullOrWhiteSpace(outputfile))
            {
                try
                {
                    string sDefaultTempPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TorvaVikTemp" + tempfolder;
                    string tempPath = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? sDefaultTempPath : ConfigurationManager.AppSettings["TempPath"].Trim() + tempfolder;

                    Image imageInput = null;
                    Image imageExif = null;
                    try
                    {
                        // Reading the bytes into a MemoryStream avoids the file lock that
                        // Image.FromFile would hold.
                        MemoryStream inputStream = new MemoryStream(File.ReadAllBytes(tempfilename));
                        imageInput = Image.FromStream(inputStream);

                        MemoryStream exifStream = new MemoryStream(File.ReadAllBytes(exiffilename));
                        imageExif = Image.FromStream(exifStream);
                    }
                    catch
                    {
                        // Unreadable input or metadata files return false without logging, and
                        // nothing is written.
                        return false;
                    }
                    // Only the property items are kept; the metadata image is disposed at once.
                    PropertyItem[] itemcol = imageExif.PropertyItems;
                    imageExif.Dispose();

                    string outputFileExt = Path.GetExtension(outputfile);

                    //actual work    
                    Image imageAdjust = AdjustBrightness((Bitmap)imageInput, (int)brightVal, (float)contVal);
                    // brightVal is truncated to an int before use, so 2.9 acts as 2; saturation is
                    // applied to the already brightened image.
                    Image imageAdjust1 = AdjustSaturation((Bitmap)imageAdjust, (float)satVal);
                    // The name from FilterAdjust always ends in .bmp, .png or .jpg, so the last
                    // branch covers .jpg.
                    if (outputFileExt.Trim().ToLower() == ".bmp")
                    {
                        imageAdjust1.Save(outputfile, ImageFormat.Bmp);
                        WriteNewDescriptionInImage(outputfile, "image/bmp", itemcol);
                    }
                    else if (outputFileExt.Trim().ToLower() == ".png")
                    {
                        // PNG and JPEG are encoded by the ImageResizer library with a query
                        // string; here it only selects the format.
                        string iQuery = "format=png";
                        ImageBuilder.Current.Build(imageAdjust1, outputfile, new ResizeSettings(iQuery));
                        WriteNewDescriptionInImage(outputfile, "image/png", itemcol);
                    }
                    else
                    {
                        // The quality is passed as is, so jpegquality 94 gives
                        // "format=jpg&quality=94".
                        string iQuery = "format=jpg&quality=" + jpegquality.ToString();
                        ImageBuilder.Current.Build(imageAdjust1, outputfile, new ResizeSettings(iQuery));
                        WriteNewDescriptionInImage(outputfile, "image/jpeg", itemcol);
                    }

                    // Success is set once the file is saved; a metadata failure that leaves the
                    // file in place has already been swallowed.
                    returnStatus = true;

                    imageAdjust.Dispose();
                    imageAdjust = null;
                    imageAdjust1.Dispose();
                    imageAdjust1 = null;
                    imageInput.Dispose();
                    imageInput = null;
                }
                catch (Exception ex)
                {
                    // Errors are only visible in the log when logProcess is true; otherwise the
                    // method just returns false.
                    if (logProcess)
                    {
                        LogManage.WriteLog(LogLevelL4N.ERROR, ex.ToString());
                    }
                }
            }
            return returnStatus;
        }



        /// <summary>
        /// Builds the command line for equalizer/ImgEqualization.exe, runs it and returns the
        /// sharpen strength picked from the pixel count, as an invariant-culture string. The tool
        /// is expected to write outputfilename + "000000.bmp". With the built-in deblur active, a
        /// missing output or an exception triggers a retry with deblurVal lowered by 10.
        /// </summary>
        private static string FilterAvisynth(string executionpath, string inputfilename, string outputfilename, int resol, int width, int height,
                                            bool denoise, bool hdr, double hdrbr, bool autolevel, double autolevelvalue, bool sharp, int sharpv, bool tweak,
                                            double hueVal, double satVal, double brightVal, double contVal, bool autogamma, bool highlight, int highlightVal, int highlightVal2, int autolevelsMode, int sharpMode,
                                            bool deblur, int deblurVal, bool deblurPro, bool logProcess)
        {
            // "6" is returned only when an exception happens before a strength is chosen and no
            // retry runs.
            string returnValue = "6";
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // Plain concatenation, so executionpath must end with a path separator or be
                // empty.
                startInfo.FileName = executionpath + "equalizer/ImgEqualization.exe";
                string parameters = "";

                // Arguments are positional: input path, HDR flag and value, autolevel flag and
                // value, sharpen flag and strength, tweak flag, hue, saturation, brightness,
                // contrast, autogamma flag, highlight flag, the two highlight values, autolevel
                // mode, output path, width, height and deblur flag.
                if (hdr)
                {
                    parameters = parameters + " 1";
                }
                else
                {
                    parameters = parameters + " 0";
                }
                // Every number is formatted with the invariant culture so a decimal comma never
                // splits or shifts an argument.
                string hdrBrightString = hdrbr.ToString(CultureInfo.InvariantCulture);
                parameters = parameters + " " + hdrBrightString;

                if (autolevel)
                {
                    parameters = parameters + " 1";
                }
                else
                {
                    parameters = parameters + " 0";
                }
                string autolevelvalueString = autolevelvalue.ToString(CultureInfo.InvariantCulture);
                parameters = parameters + " " + autolevelvalueString;


                // Sharpening in this run is on for the built-in deblur, or when sharp is set and
                // it is not deferred; it is deferred when denoise is on and sharpMode is 1,
                // because FilterPrivate then sharpens after the denoiser.
                if ((deblur && !deblurPro) || (sharp && (!denoise || sharpMode != 1)))
                {
                    parameters = parameters + " 1";
                }
                else
                {
                    parameters = parameters + " 0";
                }

                // The strength grows with the pixel count in bands and with sharpv; any sharpv
                // other than 2 or 3 uses the weak value.
                string strOut = "6";
                // The bands start below 1,800,000 pixels, then up to 3,000,000 and so on. For
                // example, 2400 × 800 = 1,920,000 pixels with sharpv 2 gives "4.5".
                if(resol < (1400000 + 400000))
                {
                    if (sharpv == 3)
                    {
                        strOut = "3.8";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "2.8";
                    }
                    else
                    {
                        strOut = "1.8";
                    }
                }
                else if (resol >= (1400000 + 400000) && resol < (2600000 + 400000))
                {
                    if (sharpv == 3)
                    {
                        strOut = "6.5";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "4.5";
                    }
                    else
                    {
                        strOut = "2.5";
                    }
                }
                else if (resol >= 3000000 && resol < 4000000)
                {
                    if (sharpv == 3)
                    {
                        strOut = "8.2";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "5.2";
                    }
                    else
                    {
                        strOut = "2.9";
                    }
                }
                else if (resol >= 4000000 && resol < 5000000)
                {
                    if (sharpv == 3)
                    {
                        strOut = "10.3";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "6.3";
                    }
                    else
                    {
                        strOut = "3.6";
                    }
                }
                else if (resol >= 5000000 && resol < 7000000)
                {
                    if (sharpv == 3)
                    {
                        strOut = "10.5";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "7";
                    }
                    else
                    {
                        strOut = "3.9";
                    }
                }
                else if (resol >= 7000000 && resol < 10000000)
                {
                    if (sharpv == 3)
                    {
                        strOut = "12.1";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "7.8";
                    }
                    else
                    {
                        strOut = "4.7";
                    }
                }
                else if (resol >= 10000000 && resol < 13000000)
                {
                    if (sharpv == 3)
                    {
                        strOut = "14";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "9.6";
                    }
                    else
                    {
                        strOut = "5.6";
                    }
                }
                else if (resol >= 13000000 && resol < 17000000)
                {
                    if (sharpv == 3)
                    {
                        strOut = "18";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "12";
                    }
                    else
                    {
                        strOut = "6.8";
                    }
                }
                else if (resol >= 17000000 && resol < 21000000)
                {
                    if (sharpv == 3)
                    {
                        strOut = "20";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "14";
                    }
                    else
                    {
                        strOut = "7.6";
                    }
                }
                else
                {
                    if (sharpv == 3)
                    {
                        strOut = "23";
                    }
                    else if (sharpv == 2)
                    {
                        strOut = "16";
                    }
                    else
                    {
                        strOut = "9";
                    }
                }

                // The value returned is this strength, taken before any deblur change, so a later
                // sharpening pass never receives the deblur value.
                returnValue = strOut;

                if (deblur && !deblurPro)
                {
                    // The built-in deblur replaces the strength argument with deblurVal + 50, plus
                    // the strength when sharpening runs here. For example, deblurVal 15 and
                    // strength "4.5" give "69.5".
                    double deblurValDouble = (deblurVal + 50);
                    if (sharp)
                    {
                        if (!denoise || sharpMode != 1)
                        {
                            deblurValDouble += double.Parse(strOut, CultureInfo.InvariantCulture);
                        }

                    }
                    // With the built-in deblur off, the argument stays the band strength.
                    strOut = deblurValDouble.ToString(CultureInfo.InvariantCulture);
                }


                parameters = parameters + " " + strOut;

                if (tweak)
                {
                    parameters = parameters + " 1";
                }
                else
                {
                    parameters = parameters + " 0";
                }
                string hueString = hueVal.ToString(CultureInfo.InvariantCulture);
                string satString = satVal.ToString(CultureInfo.InvariantCulture);
                string brightString = brightVal.ToString(CultureInfo.InvariantCulture);
                string contString = contVal.ToString(CultureInfo.InvariantCulture);
                parameters = parameters + " " + hueString + " " + satString + " " + brightString + " " + contString;

                if (autogamma)
                {
                    parameters = parameters + " 1";
                }
                else
                {
                    parameters = parameters + " 0";
                }

                if (highlight)
                {
                    parameters = parameters + " 1";
                }
                else
                {
                    parameters = parameters + " 0";
                }
                string highlightValString = highlightVal.ToString(CultureInfo.InvariantCulture);
                parameters = parameters + " " + highlightValString;
                string highlightValString2 = highlightVal2.ToString(CultureInfo.InvariantCulture);
                parameters = parameters + " " + highlightValString2;

                string autolevelsModeString = autolevelsMode.ToString(CultureInfo.InvariantCulture);
                parameters = parameters + " " + autolevelsModeString;


                // The output path is quoted so spaces survive; FilterPrivate passes the same path
                // as the input, and the tool adds "000000.bmp" to it.
                parameters = parameters + " \"" + outputfilename + "\"";
                // Width and height are formatted with the current culture, which is safe for
                // integers.
                parameters = parameters + " " + width.ToString() + " " + height.ToString();
                if (deblur && !deblurPro)
                {
                    parameters = parameters + " 1";
                }
                else
                {
                    parameters = parameters + " 0";
                }


                // The input path comes first, quoted, followed by the positional arguments built
                // above.
                startInfo.Arguments = "\"" + inputfilename + "\"" + parameters;

                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardError = true;
                startInfo.RedirectStandardOutput = true;
                // Both output streams are redirected so the tool runs without a window and its
                // messages can go to the log.
                Process proc = Process.Start(startInfo);
                // Both streams are read while the equalizer runs, so it never blocks on a full
                // pipe.
                var errorRead = proc.StandardError.ReadToEndAsync();
                var outputRead = proc.StandardOutput.ReadToEndAsync();
                // There is no timeout here, so a hung equalizer blocks the caller.
                proc.WaitForExit();
                if (logProcess)
                {
                    LogManage.WriteLog(LogLevelL4N.INFO, "Equalizer: " + errorRead.Result + "-" + outputRead.Result);
                }

                // Success is judged only by the output file existing, not by the exit code.
                if (!File.Exists(outputfilename + "000000.bmp"))
                {
                    deblurVal = deblurVal - 10;
                    // Retries continue while deblurVal + 50 stays positive: from 15 the runs use
                    // 15, 5, −5 and so on down to −45, seven runs in all, before giving up at −55.
                    if (((deblurVal + 50) > 0) & (deblur) && !deblurPro)
                    {
                        return FilterAvisynth(executionpath, inputfilename, outputfilename, resol, width, height, denoise, hdr, hdrbr, autolevel, autolevelvalue, sharp, sharpv, tweak, hueVal, satVal, brightVal,
                                            contVal, autogamma, highlight, highlightVal, highlightVal2, autolevelsMode, sharpMode, deblur, deblurVal, deblurPro, logProcess);
                    }
                    // Without the built-in deblur no retry happens, and the strength is still
                    // returned for the caller to use.
                    return returnValue;
                }

                return returnValue;
            }

            catch (Exception)
            {
                // An exception follows the same retry rule as a missing output file.
                deblurVal = deblurVal - 10;
                if (((deblurVal + 50) > 0) & (deblur) && !deblurPro)
                {
                    return FilterAvisynth(executionpath, inputfilename, outputfilename, resol, width, height, denoise, hdr, hdrbr, autolevel, autolevelvalue, sharp, sharpv, tweak, hueVal, satVal,
                        brightVal, contVal, autogamma, highlight, highlightVal, highlightVal2, autolevelsMode, sharpMode, deblur, deblurVal, deblurPro, logProcess);
                }

                return returnValue;
            }
        }





        /// <summary>
        /// Runs one full filtering pass. It loads the image with a reader chosen by extension (with
        /// two RAW fallbacks), applies orientation, rotation, flips and crop, resizes or pads the
        /// size to even numbers, and writes a BMP into the temp folder. It then chains the external
        /// tools by file path, encodes the last result into outputfile, copies the EXIF items and
        /// deletes intermediate files unless keepTempFile is set. Any caught failure returns false.
        /// </summary>
        private static bool FilterPrivate(string filename, string outputfile = "", int rotation = 0, 
            bool resize = false, int resizeMaxWidth = 2400, bool denoise = true, bool redeye = false, 
            double redeyeval = 1.9, bool hdr = true, double hdrbr = 0.5, bool autolevel = true, double autolevelvalue = 1, 
            bool sharp = true, int sharpv = 1, bool tweak = true,
            double hueVal = 0, double satVal = 0.98, double brightVal = -2, double contVal = 1, bool autogamma = false,
            bool highlight = false, int highlightVal = 75, int highlightVal2 = 265, int autolevelsMode = 1, int sharpMode = 2,
            bool deblur = false, int deblurVal = 15, int deblurSize = 80, 
            bool addInitialRotation = false, int flipX = 0, int flipY = 0, int xCrop = 0, int yCrop = 0, int wCrop = 0, int hCrop = 0,
            int jpegquality = 94, string tempfolder = "", string executionpath = "", bool denoisePro = false, int deblurPro = 0)
        {

            // This becomes true only after the output file is written; nothing afterwards resets
            // it.
            bool returnStatus = false;

            bool logProcess = false;
            bool.TryParse(ConfigurationManager.AppSettings["logProcess"], out logProcess);

            bool keeptempfile = false;
            bool.TryParse(ConfigurationManager.AppSettings["keepTempFile"], out keeptempfile);

            string tempFilename = "";
            if (!string.IsNullOrWhiteSpace(filename))
            {
                try
                {

                    // With no output name, a .jpg beside the input is used, named by the same
                    // culture rule as Filter.
                    if (string.IsNullOrWhiteSpace(outputfile))
                    {
                        if (System.Threading.Thread.CurrentThread.CurrentCulture.ToString().ToLower().StartsWith("it"))
                        {
                            outputfile = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_migliora_vers1.jpg");
                        }
                        else
                        {
                            outputfile = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_enhance_vers1.jpg");
                        }
                        // tempFilename is a BMP copy of the final image, placed beside the output
                        // and deleted at the end unless temp files are kept.
                        tempFilename = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_TMPEn.bmp");
                    }
                    else
                    {
                        tempFilename = Path.Combine(Path.GetDirectoryName(outputfile), Path.GetFileNameWithoutExtension(outputfile) + "_TMPEn.bmp");
                    }

                    // Unlike Filter, the temp folder here includes the tempfolder subfolder; the
                    // resized and RAW-copy files go there.
                    string sDefaultTempPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TorvaVikTemp" + tempfolder;
                    string tempPath = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? sDefaultTempPath : ConfigurationManager.AppSettings["TempPath"].Trim() + tempfolder;

                    string filebaseExt = Path.GetExtension(filename);

                    Image imageMain = null;

                    // Input image file
                    try
                    {
                        // Extensions are compared after ToLower, so ".PGM" and ".pgm" use the same
                        // reader.
                        if (filebaseExt.ToLower() == ".pbm" || filebaseExt.ToLower() == ".pgm" || filebaseExt.ToLower() == ".pnm" || filebaseExt.ToLower() == ".ppm")
                        {
                            imageMain = PnmReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".tga")
                        {
                            imageMain = TgaReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".pcc" || filebaseExt.ToLower() == ".pcx")
                        {
                            imageMain = PcxReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".bw" || filebaseExt.ToLower() == ".rgb" || filebaseExt.ToLower() == ".rgba"
                            || filebaseExt.ToLower() == ".sgi" || filebaseExt.ToLower() == ".int" || filebaseExt.ToLower() == ".inta")
                        {
                            imageMain = SgiReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".ras" || filebaseExt.ToLower() == ".sun")
                        {
                            imageMain = RasReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".dcm" || filebaseExt.ToLower() == ".dicom")
                        {
                            imageMain = DicomReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".xpm")
                        {
                            imageMain = XpmReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".cut")
                        {
                            imageMain = CutReader.Load(filename);
                        }
                        else if (filebaseExt.ToLower() == ".webp")
                        {
                            byte[] webpBuffer = File.ReadAllBytes(filename);
                            // WebP files are decoded from a byte array, which leaves the file
                            // unlocked.
                            imageMain = new SimpleDecoder().DecodeFromBytes(webpBuffer, webpBuffer.Length);
                        }
                        else
                        {
                            //Image.FromFile mantains the original file resource locked. That means the file (and the directory) can not be neither moved or deleted, 
                            //even if image.Dispose() is called explicitly. Explicit calls to System.GC.Collect() is required when using 
                            //Image.FromFile to free the resource held by the image.
                            //Update 10-09-2014: new method for avoid the resource is locked
                            MemoryStream fileStr = new MemoryStream(File.ReadAllBytes(filename));
                            // Any other extension goes to GDI+; a RAW file usually fails here and
                            // falls to the catch below.
                            imageMain = Image.FromStream(fileStr);
                        }
                    }
                    catch
                    {
                        // First RAW attempt: dcraw is run with "-c -e" and its standard output is
                        // read directly as an image.
                        try
                        {
                            //This is a RAW image! It is encoded in Bayer pattern
                            ProcessStartInfo procStartInfo = new ProcessStartInfo(executionpath + "equalizer/dcraw.exe") { Arguments = "-c -e \"" + filename + "\"", RedirectStandardOutput = true, UseShellExecute = false, CreateNoWindow = true };
                            Process procCommand = Process.Start(procStartInfo);
                            Stream streamout = procCommand.StandardOutput.BaseStream;
                            // The dcraw process is never waited on; the image is read from its
                            // output stream as it arrives.
                            imageMain = Image.FromStream(streamout);
                        }
                        catch
                        {
                            // Second RAW attempt: the file is copied into the temp folder and
                            // converted to TIFF through the NDCRaw wrapper around the same
                            // executable.
                            try
                            {
                                // The copy adds "_fromraw" to the name so the conversion does not
                                // touch the caller's file.
                                string filenameraw = tempPath + "/" + Path.GetFileNameWithoutExtension(filename) + "_fromraw" + Path.GetExtension(filename);
                                File.Copy(filename, filenameraw, true);
                                //This is a RAW image! It is encoded in Bayer pattern
                                DCRaw converter = new DCRaw(new DCRawOptions
                                {
                                    Format = Format.Tiff,
                                    DCRawPath = executionpath + "equalizer/dcraw.exe"
                                });
                                var resultRaw = converter.Convert(filenameraw);
                                File.Delete(filenameraw);
                                // filename now points at the converted TIFF, so every temp name
                                // derived below comes from that file, not the original.
                                filename = resultRaw.OutputFilename;
                                MemoryStream fileStr = new MemoryStream(File.ReadAllBytes(filename));
                                imageMain = Image.FromStream(fileStr);
                            }
                            catch
                            {
                                if (logProcess)
                                {
                                    LogManage.WriteLog(LogLevelL4N.ERROR, "File not supported");
                                }
                                // After three failed attempts the file is treated as unsupported;
                                // this returns false without reaching the outer catch.
                                return false;
                            }
                        }
                    }

                    // The property items are captured before any rotation and written into the
                    // output at the end.
                    PropertyItem[] itemcol = imageMain.PropertyItems;
                    // For example, "C:/p/cat.jpg" gives "<temp>/catresized.bmp".
                    string imagefilenameResized = tempPath + "/" + Path.GetFileNameWithoutExtension(filename) + "resized.bmp";
                    // This copy keeps the resized BMP path for deletion, because
                    // imagefilenameResized may later point to the red-eye output.
                    string imagefilenameResizedBack = imagefilenameResized;

                    Image image;                    

                        // With addInitialRotation, the EXIF orientation and the rotation are
                        // applied first and the crop is then taken from the turned image;
                        // otherwise the crop comes first and the rotation after.
                        if (addInitialRotation)
                        {
                            // Tag 274 is the EXIF orientation; images without it, or with an empty
                            // value, skip the correction.
                            var orientationItem = imageMain.PropertyItems.Select(x => x).Where(x => x.Id == 274).FirstOrDefault();

                            if (orientationItem != null && orientationItem.Value != null && (orientationItem.Value).Count() > 0)
                            {
                                // The value is a 16-bit little-endian number, so codes 1–8 sit in
                                // the first byte; 1 and unknown codes change nothing.
                                byte value = orientationItem.Value[0];
                                //8 - Rotated 90 left
                                if (value == 8)
                                {
                                    imageMain.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                }
                                //6 - Rotated 90 right
                                else if (value == 6)
                                {
                                    imageMain.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                }
                                //3 - Rotated 180
                                else if (value == 3)
                                {
                                    imageMain.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                }
                                //2 - Mirrored horizonta
                                else if (value == 2)
                                {
                                    imageMain.RotateFlip(RotateFlipType.RotateNoneFlipX);
                                }
                                //7 - Mirrored horizonta then rotated 90 left
                                else if (value == 7)
                                {
                                    imageMain.RotateFlip(RotateFlipType.Rotate270FlipX);
                                }
                                //5 - Mirrored horizontal then rotated 90 right
                                else if (value == 5)
                                {
                                    imageMain.RotateFlip(RotateFlipType.Rotate90FlipX);
                                }
                                //4 - Mirrored vertical 
                                else if (value == 4)
                                {
                                    imageMain.RotateFlip(RotateFlipType.Rotate180FlipX);
                                }
                            }

                            // Only 90, 180 and 270 are honoured; any other rotation, negative ones
                            // included, leaves the image as is.
                            if (rotation == 90)
                            {
                                imageMain.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            }
                            else if (rotation == 180)
                            {
                                imageMain.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            }
                            else if (rotation == 270)
                            {
                                imageMain.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            }

                            // Only the value 180 triggers each flip; 0 or any other value does
                            // nothing.
                            if (flipX == 180)
                            {
                                imageMain.RotateFlip(RotateFlipType.Rotate180FlipX);
                            }
                            if (flipY == 180)
                            {
                                imageMain.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            }


                            // Negative crop values are raised to 0 before the bounds check.
                            if (xCrop < 0)
                            {
                                xCrop = 0;
                            }
                            if (yCrop < 0)
                            {
                                yCrop = 0;
                            }
                            if (wCrop < 0)
                            {
                                wCrop = 0;
                            }
                            if (hCrop < 0)
                            {
                                hCrop = 0;
                            }
                            // The crop is trimmed to fit the image: for a 4000-pixel-wide image,
                            // xCrop 3500 with wCrop 1000 gives wCrop 500.
                            if (xCrop + wCrop > imageMain.Width)
                            {
                                wCrop = imageMain.Width - xCrop;
                            }
                            if (yCrop + hCrop > imageMain.Height)
                            {
                                hCrop = imageMain.Height - yCrop;
                            }

                            // A zero width or height, or a rectangle that covers the whole image,
                            // skips the copy, and image then refers to the same object as
                            // imageMain.
                            if (wCrop == 0 || hCrop == 0 || (xCrop == 0 && yCrop == 0 && wCrop == imageMain.Width && hCrop == imageMain.Height))
                            {
                                image = imageMain;
                            }
                            else
                            {
                                // A real crop makes a new bitmap, so image and imageMain are then
                                // different objects.
                                image = CropImage(imageMain, new Rectangle(xCrop, yCrop, wCrop, hCrop));
                            }
                        }
                        else
                        {

                            // Same clamping as above, measured against the unrotated image.
                            if (xCrop < 0)
                            {
                                xCrop = 0;
                            }
                            if (yCrop < 0)
                            {
                                yCrop = 0;
                            }
                            if (wCrop < 0)
                            {
                                wCrop = 0;
                            }
                            if (hCrop < 0)
                            {
                                hCrop = 0;
                            }
                            if (xCrop + wCrop > imageMain.Width)
                            {
                                wCrop = imageMain.Width - xCrop;
                            }
                            if (yCrop + hCrop > imageMain.Height)
                            {
                                hCrop = imageMain.Height - yCrop;
                            }

                            if (wCrop == 0 || hCrop == 0 || (xCrop == 0 && yCrop == 0 && wCrop == imageMain.Width && hCrop == imageMain.Height))
                            {
                                image = imageMain;
                            }
                            else
                            {
                                image = CropImage(imageMain, new Rectangle(xCrop, yCrop, wCrop, hCrop));
                            }

                            // Rotation and flips here act on the cropped result, which may be
                            // imageMain itself.
                            if (rotation == 90)
                            {
                                image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            }
                            else if (rotation == 180)
                            {
                                image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            }
                            else if (rotation == 270)
                            {
                                image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            }

                            if (flipX == 180)
                            {
                                image.RotateFlip(RotateFlipType.Rotate180FlipX);
                            }
                            if (flipY == 180)
                            {
                                image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            }
                        }

                    Image image1 = null;
                    if (resize)
                    {
                        // Widths below 12 are raised to 12, so the longer side is never limited to
                        // fewer pixels.
                        if (resizeMaxWidth < 12)
                        {
                            resizeMaxWidth = 12;
                        }
                        // ImageResizer limits the longer side and pads both sizes to even numbers.
                        image1 = (ImageResizer(image, resizeMaxWidth));
                    }
                    else
                    {
                        // Without resizing, the size is still rounded up to even numbers: 3001 ×
                        // 2000 becomes 3002 × 2000, the image being stretched by one pixel in that
                        // direction.
                        int wtemp = image.Width;
                        if (wtemp % 2 != 0)
                        {
                            wtemp = wtemp + 1;
                        }
                        int htemp = image.Height;
                        if (htemp % 2 != 0)
                        {
                            htemp = htemp + 1;
                        }

                        image1 = new Bitmap(wtemp, htemp);
                        using (Graphics grImage1 = Graphics.FromImage(image1))
                        {
                            grImage1.DrawImage(image, 0, 0, wtemp, htemp);
                        }
                    }
                    // The working copy goes into the temp folder as BMP; every external tool below
                    // reads and writes files beside it.
                    image1.Save(imagefilenameResized, ImageFormat.Bmp);

                    int width = image1.Width;
                    int height = image1.Height;
                    // The pixel count, taken after resizing and padding, picks the sharpen
                    // strength band in FilterAvisynth.
                    int resol = width * height;
                    // The GDI+ images are released here, so every later stage works only on files.
                    imageMain.Dispose();
                    image.Dispose();
                    image1.Dispose();

                    // success marks that the red-eye output exists and must be deleted in cleanup.
                    bool success = false;
                    //Execute red eye correction

                    if (redeye)
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        // RedEye.exe receives the input path, the output path and the sensitivity
                        // in invariant format.
                        startInfo.FileName = executionpath + "equalizer/RedEye.exe";
                        string outputRedEye = Path.GetDirectoryName(imagefilenameResized) + "/" + Path.GetFileNameWithoutExtension(imagefilenameResized) + "_redeyes.bmp";
                        startInfo.Arguments = "\"" + imagefilenameResized + "\" \"" + outputRedEye + "\" " + redeyeval.ToString(CultureInfo.InvariantCulture);
                        startInfo.CreateNoWindow = true;
                        startInfo.UseShellExecute = false;
                        startInfo.RedirectStandardError = true;
                        startInfo.RedirectStandardOutput = true;
                        Process proc = Process.Start(startInfo);
                        var errorRead = proc.StandardError.ReadToEndAsync();
                        var outputRead = proc.StandardOutput.ReadToEndAsync();
                        proc.WaitForExit();
                        if (logProcess)
                        {
                            LogManage.WriteLog(LogLevelL4N.INFO, "Red eye: " + errorRead.Result + "-" + outputRead.Result);
                        }
                        // The pipeline switches to the red-eye output only if the tool actually
                        // wrote it; otherwise it goes on with the resized BMP.
                        if (File.Exists(outputRedEye))
                        {
                            imagefilenameResized = outputRedEye;
                            success = true;
                        }
                    }

                    // The equalizer works in place on the current file; deblurPro > 0 selects an
                    // external deblur and switches off the built-in one.
                    string sharpenStrength = FilterAvisynth(executionpath, imagefilenameResized, imagefilenameResized, resol, width, height, denoise, hdr, hdrbr, autolevel, autolevelvalue,
                                                                                        sharp, sharpv, tweak, hueVal, satVal, brightVal, contVal, autogamma, highlight, highlightVal, highlightVal2, autolevelsMode, sharpMode,
                                                                                        deblur, deblurVal, deblurPro > 0, logProcess);

                    // For example, "<temp>/catresized.bmp" becomes
                    // "<temp>/catresized.bmp000000.bmp".
                    string finalActualPathAdd = imagefilenameResized + "000000.bmp";

                    // GetFileNameWithoutExtension strips only the last ".bmp", so the example
                    // above becomes "catresized.bmp000000_deblur.bmp".
                    string deblurFinalActualPathAdd = Path.GetDirectoryName(finalActualPathAdd) + "/" + Path.GetFileNameWithoutExtension(finalActualPathAdd) + "_deblur.bmp";
                    if (deblur)
                    {
                        // The first external deblur tool receives 100 − deblurVal as its -m value
                        // and deblurSize as -s; with the defaults that is "-m 85 -s 80".
                        if (deblurPro == 1)
                        {
                            int procDeblurId=-1; Process deblurProc=null;
                            try
                            {
                                ProcessStartInfo startInfoDeblur = new ProcessStartInfo();
                                startInfoDeblur.FileName = executionpath + "equalizer/Refocus/Refocus.exe";
                                startInfoDeblur.Arguments = "-i \"" + finalActualPathAdd + "\" -o \"" + deblurFinalActualPathAdd + "\" -m " + (100 - deblurVal).ToString() + " -y medium -s " + deblurSize.ToString();
                                startInfoDeblur.CreateNoWindow = true;
                                startInfoDeblur.UseShellExecute = false;
                                startInfoDeblur.RedirectStandardError = true;
                                startInfoDeblur.RedirectStandardOutput = true;

                                bool deblurTimeoutFlag = false;
                                // The timeout applies only when deblurTimeout parses as true;
                                // otherwise the wait below has no limit.
                                bool.TryParse(ConfigurationManager.AppSettings["deblurTimeout"], out deblurTimeoutFlag);
                                int deblurTimeoutMsInt = 0;
                                int.TryParse(ConfigurationManager.AppSettings["deblurTimeoutMs"], out deblurTimeoutMsInt);
                                if (deblurTimeoutMsInt <= 0)
                                {
                                    // A missing, invalid or non-positive deblurTimeoutMs means two
                                    // minutes.
                                    deblurTimeoutMsInt = 2 * 60 * 1000;
                                }

                                deblurProc = Process.Start(startInfoDeblur);
                                // The id is recorded so the cleanup paths below kill only a
                                // process that actually started.
                                procDeblurId = deblurProc.Id;
                                // The output is read while the tool runs and logged once it has
                                // ended, so reading it never holds up the timeout below.
                                var errorRead = deblurProc.StandardError.ReadToEndAsync();
                                var outputRead = deblurProc.StandardOutput.ReadToEndAsync();
                                if (deblurTimeoutFlag)
                                {
                                    //WAIT UNTIL THE PROCESS ENDS OR THE TIMEOUT EXPIRES
                                    if (!deblurProc.WaitForExit(deblurTimeoutMsInt))
                                    {
                                        //TIMEOUT EXPIRED, WE KILL THE PROCESS
                                        try
                                        {
                                            if (procDeblurId != -1 && deblurProc != null)
                                            {
                                                deblurProc.Kill();
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                }
                                else
                                {
                                    // With no timeout flag the caller waits for as long as the
                                    // tool runs.
                                    deblurProc.WaitForExit();
                                }
                                if (logProcess)
                                {
                                    LogManage.WriteLog(LogLevelL4N.INFO, "Deblur: " + errorRead.Result + "-" + outputRead.Result);
                                }
                            }
                            catch (Exception er)
                            {
                                // Start or wait errors are always logged, whether logProcess is
                                // set or not, and the pipeline continues.
                                LogManage.WriteLog(LogLevelL4N.ERROR, "Deblur: " + er.ToString());
                                try
                                {
                                    if (procDeblurId != -1 && deblurProc != null)
                                    {
                                        deblurProc.Kill();
                                    }
                                }
                                catch (Exception) { }
                            }                            
                        }
                        // The second external deblur tool uses a fixed preset and ignores
                        // deblurVal and deblurSize.
                        if(deblurPro == 2)
                        {
                            int procDeblurId = -1; Process deblurProc = null;
                            try
                            {
                                ProcessStartInfo startInfoDeblur = new ProcessStartInfo();
                                startInfoDeblur.FileName = executionpath + "equalizer/EasyPhotoUnblur.exe";
                                startInfoDeblur.Arguments = "-in \"" + finalActualPathAdd + "\" -out \"" + deblurFinalActualPathAdd + "\" -preset 2";
                                startInfoDeblur.CreateNoWindow = true;
                                startInfoDeblur.UseShellExecute = false;
                                startInfoDeblur.RedirectStandardError = true;
                                startInfoDeblur.RedirectStandardOutput = true;

                                bool deblurTimeoutFlag = false;
                                bool.TryParse(ConfigurationManager.AppSettings["deblurTimeout"], out deblurTimeoutFlag);
                                int deblurTimeoutMsInt = 0;
                                int.TryParse(ConfigurationManager.AppSettings["deblurTimeoutMs"], out deblurTimeoutMsInt);
                                if (deblurTimeoutMsInt <= 0)
                                {
                                    deblurTimeoutMsInt = 2 * 60 * 1000;
                                }

                                deblurProc = Process.Start(startInfoDeblur);
                                procDeblurId = deblurProc.Id;
                                // The output is read while the tool runs and logged once it has
                                // ended, so reading it never holds up the timeout below.
                                var errorRead = deblurProc.StandardError.ReadToEndAsync();
                                var outputRead = deblurProc.StandardOutput.ReadToEndAsync();
                                if (deblurTimeoutFlag)
                                {
                                    //WAIT UNTIL THE PROCESS ENDS OR THE TIMEOUT EXPIRES
                                    if (!deblurProc.WaitForExit(deblurTimeoutMsInt))
                                    {
                                        //TIMEOUT EXPIRED, WE KILL THE PROCESS
                                        try
                                        {
                                            if (procDeblurId != -1 && deblurProc != null)
                                            {
                                                deblurProc.Kill();
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                }
                                else
                                {
                                    deblurProc.WaitForExit();
                                }
                                if (logProcess)
                                {
                                    LogManage.WriteLog(LogLevelL4N.INFO, "Deblur: " + errorRead.Result + "-" + outputRead.Result);
                                }
                            }
                            catch (Exception er)
                            {
                                LogManage.WriteLog(LogLevelL4N.ERROR, "Deblur: " + er.ToString());
                                try
                                {
                                    if (procDeblurId != -1 && deblurProc != null)
                                    {
                                        deblurProc.Kill();
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                    // When the external deblur wrote nothing, the path falls back to the equalizer
                    // output so later stages still have an input.
                    if (deblur && deblurPro > 0 && (!System.IO.File.Exists(deblurFinalActualPathAdd)))
                    {
                        deblurFinalActualPathAdd = finalActualPathAdd;
                    }



                    string denoisedFilePath = "";
                    // The denoiser output name depends on the format chosen: BMP with denoisePro,
                    // JPEG otherwise, with "_filtered" added to the input name.
                    if (denoisePro)
                    {
                        // For example, "...bmp000000_deblur.bmp" gives
                        // "...bmp000000_deblur_filtered.bmp".
                        denoisedFilePath = Path.GetDirectoryName(deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd) + "/" + Path.GetFileNameWithoutExtension(deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd) + "_filtered.bmp";
                    }
                    else
                    {
                        denoisedFilePath = Path.GetDirectoryName(deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd) + "/" + Path.GetFileNameWithoutExtension(deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd) + "_filtered.jpg";
                    }

                    // The denoiser input is the external deblur output when one was used,
                    // otherwise the equalizer output.
                    if (denoise)
                    {
                        //Execute denoise
                        ProcessStartInfo startInfoDenoise = new ProcessStartInfo();
                        startInfoDenoise.FileName = executionpath + "equalizer/Denoiser.exe";
                        if (denoisePro)
                        {
                            // The -f="bmp" switch is passed only with denoisePro, matching the
                            // .bmp name expected above.
                            startInfoDenoise.Arguments = "\"" + (deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd) + "\" -ap -f=\"bmp\"";
                        }
                        else
                        {
                            startInfoDenoise.Arguments = "\"" + (deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd) + "\" -ap";
                        }
                        startInfoDenoise.CreateNoWindow = true;
                        startInfoDenoise.UseShellExecute = false;
                        startInfoDenoise.RedirectStandardError = true;
                        startInfoDenoise.RedirectStandardOutput = true;

                        bool denoiseTimeoutFlag = false;
                        bool.TryParse(ConfigurationManager.AppSettings["denoiseTimeout"], out denoiseTimeoutFlag);
                        int denoiseTimeoutMsInt = 0;
                        int.TryParse(ConfigurationManager.AppSettings["denoiseTimeoutMs"], out denoiseTimeoutMsInt);
                        if (denoiseTimeoutMsInt <= 0)
                        {
                            // A missing or non-positive denoiseTimeoutMs means one minute.
                            denoiseTimeoutMsInt = 1 * 60 * 1000;
                        }

                        Process procDenoise = Process.Start(startInfoDenoise);
                        int procDenoiseId = procDenoise.Id;
                        // The output is read while the denoiser runs and logged once it has
                        // ended, so reading it never holds up the timeout below.
                        var errorRead = procDenoise.StandardError.ReadToEndAsync();
                        var outputRead = procDenoise.StandardOutput.ReadToEndAsync();
                        // The timeout applies only when denoiseTimeout parses as true; a killed
                        // denoiser leaves no output and triggers the fallback below.
                        if (denoiseTimeoutFlag)
                        {
                            //WAIT UNTIL THE PROCESS ENDS OR THE TIMEOUT EXPIRES
                            if (!procDenoise.WaitForExit(denoiseTimeoutMsInt))
                            {
                                //TIMEOUT EXPIRED, WE KILL THE PROCESS
                                try
                                {
                                    if (procDenoiseId != -1 && procDenoise != null)
                                    {
                                        procDenoise.Kill();
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                        else
                        {
                            procDenoise.WaitForExit();
                        }
                        if (logProcess)
                        {
                            string denoiserErr = errorRead.Result;

                            if (!string.IsNullOrWhiteSpace(denoiserErr))
                            {
                                if (denoisePro)
                                {
                                    denoiserErr = Regex.Replace(denoiserErr, "Neat Image 8.6.0 Pro edition standalone, command line version.", "", RegexOptions.IgnoreCase);
                                }
                                else
                                {
                                    denoiserErr = Regex.Replace(denoiserErr, "Neat Image 8.6.0 Demo edition standalone, command line version.", "", RegexOptions.IgnoreCase);
                                }
                                denoiserErr = Regex.Replace(denoiserErr, "Copyright", "", RegexOptions.IgnoreCase);
                                denoiserErr = Regex.Replace(denoiserErr, "1999-2018 Neat Image team, ABSoft, All Rights Reserved.", "Denoiser", RegexOptions.IgnoreCase);
                                denoiserErr = Regex.Replace(denoiserErr, "neat image", "denoiser", RegexOptions.IgnoreCase);
                                denoiserErr = Regex.Replace(denoiserErr, "neatimage", "denoiser", RegexOptions.IgnoreCase);
                                denoiserErr = Regex.Replace(denoiserErr, "neat", "denoiser", RegexOptions.IgnoreCase);

                                denoiserErr = Regex.Replace(denoiserErr, "absoft", "", RegexOptions.IgnoreCase);
                            }
                            string denoiserOut = outputRead.Result;
                            if (!string.IsNullOrWhiteSpace(denoiserOut))
                            {
                                if (denoisePro)
                                {
                                    denoiserOut = Regex.Replace(denoiserOut, "Neat Image 8.6.0 Pro edition standalone, command line version.", "", RegexOptions.IgnoreCase);
                                }
                                else
                                {
                                    denoiserOut = Regex.Replace(denoiserOut, "Neat Image 8.6.0 Demo edition standalone, command line version.", "", RegexOptions.IgnoreCase);
                                }
                                denoiserOut = Regex.Replace(denoiserOut, "Copyright", "", RegexOptions.IgnoreCase);
                                denoiserOut = Regex.Replace(denoiserOut, "1999-2018 Neat Image team, ABSoft, All Rights Reserved.", "Denoiser", RegexOptions.IgnoreCase);
                                denoiserOut = Regex.Replace(denoiserOut, "neat image", "denoiser", RegexOptions.IgnoreCase);
                                denoiserOut = Regex.Replace(denoiserOut, "neatimage", "denoiser", RegexOptions.IgnoreCase);
                                denoiserOut = Regex.Replace(denoiserOut, "neat", "denoiser", RegexOptions.IgnoreCase);
                                denoiserOut = Regex.Replace(denoiserOut, "absoft", "", RegexOptions.IgnoreCase);
                            }
                            LogManage.WriteLog(LogLevelL4N.INFO, "Denoise: " + denoiserErr + "-" + denoiserOut);

                        }



                    }

                    // A missing denoiser output falls back to the file that was fed to the
                    // denoiser.
                    if (denoise && (!System.IO.File.Exists(denoisedFilePath)))
                    {
                        denoisedFilePath = deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd;
                    }



                    bool denoiseSharpen = false;

                    string denoiseSharpenFilePath = "";
                    // The deferred sharpening runs only when denoise, sharp and sharpMode 1 are
                    // all set, after the denoiser.
                    if (denoise & sharp && sharpMode == 1)
                    {
                        denoiseSharpen = true;
 
                        //Sharpem
                        ProcessStartInfo startInfoSharpen = new ProcessStartInfo();
                        startInfoSharpen.FileName = executionpath + "equalizer/ImgEqualization.exe";
                        // A second equalizer run with everything off except sharpening: HDR 0,
                        // autolevel 0, sharpen 1, tweak 0 with neutral hue, saturation, brightness
                        // and contrast, then the default highlight values and mode 1.
                        string parametersSharpen = " 0 0.0 0 1.0 1";

                        // The strength is the one FilterAvisynth returned for this image's pixel
                        // count.
                        parametersSharpen = parametersSharpen + " " + sharpenStrength;

                        parametersSharpen = parametersSharpen + " 0 0.0 1.0 0.0 1.0 0 0 75 265 1";

                        parametersSharpen = parametersSharpen + " \"" + denoisedFilePath + "\"";
                        parametersSharpen = parametersSharpen + " " + width.ToString() + " " + height.ToString();
                        parametersSharpen = parametersSharpen + " 0";

                        // It works in place on the denoised file; for a .jpg denoiser output the
                        // result is still named "...jpg000000.bmp".
                        startInfoSharpen.Arguments = "\"" + denoisedFilePath + "\"" + parametersSharpen;

                        startInfoSharpen.CreateNoWindow = true;
                        startInfoSharpen.UseShellExecute = false;
                        startInfoSharpen.RedirectStandardError = true;
                        startInfoSharpen.RedirectStandardOutput = true;
                        Process procSharpen = Process.Start(startInfoSharpen);
                        var errorRead = procSharpen.StandardError.ReadToEndAsync();
                        var outputRead = procSharpen.StandardOutput.ReadToEndAsync();
                        // There is no timeout here, and the output is not checked before it is
                        // read below.
                        procSharpen.WaitForExit();
                        if (logProcess)
                        {
                            LogManage.WriteLog(LogLevelL4N.INFO, "Equalizer: " + errorRead.Result + "-" + outputRead.Result);
                        }

                        // The equalizer writes its output to its input name followed by
                        // "000000.bmp".
                        denoiseSharpenFilePath = denoisedFilePath + "000000.bmp";

                    }

                    //end execute

                    string outputFileExt = Path.GetExtension(outputfile);

                    // The last stage that ran decides the source: deferred sharpening first, then
                    // denoise, then external deblur, then the equalizer output.
                    MemoryStream outmemobmp = new MemoryStream(File.ReadAllBytes(denoiseSharpen ? denoiseSharpenFilePath : denoise ? denoisedFilePath : deblur && deblurPro > 0 ? deblurFinalActualPathAdd : finalActualPathAdd));
                    
                    Image inputImage = Image.FromStream(outmemobmp);
                    // A BMP copy goes to tempFilename and is removed in cleanup unless temp files
                    // are kept.
                    inputImage.Save(tempFilename, ImageFormat.Bmp);


                    // Encoding follows the output extension; Filter always passes .bmp, .png or
                    // .jpg.
                    if (outputFileExt.Trim().ToLower() == ".bmp")
                    {
                        inputImage.Save(outputfile, ImageFormat.Bmp);
                        WriteNewDescriptionInImage(outputfile, "image/bmp", itemcol);
                    }
                    else if (outputFileExt.Trim().ToLower() == ".png")
                    {
                        string iQuery = "format=png";
                        ImageBuilder.Current.Build(inputImage, outputfile, new ResizeSettings(iQuery));
                        WriteNewDescriptionInImage(outputfile, "image/png", itemcol);
                    }
                    else
                    {
                        string iQuery = "format=jpg&quality=" + jpegquality.ToString();
                        ImageBuilder.Current.Build(inputImage, outputfile, new ResizeSettings(iQuery));
                        WriteNewDescriptionInImage(outputfile, "image/jpeg", itemcol);
                    }
                    // The stream is closed after encoding because GDI+ needs it open while the
                    // image is in use.
                    outmemobmp.Close();
                    // The pass counts as successful once the output and its metadata step are
                    // done; cleanup failures below do not change this.
                    returnStatus = true;

                    inputImage.Dispose();
                    inputImage = null;

                    // With keepTempFile set, every intermediate file stays in the temp folder and
                    // beside the output.
                    if (!keeptempfile)
                    {
                        try
                        {
                            // The first failing delete ends the cleanup, since one catch covers
                            // all of the deletes.
                            File.Delete(imagefilenameResizedBack);
                            File.Delete(finalActualPathAdd);
                            File.Delete(tempFilename);
                            if (denoise && File.Exists(denoisedFilePath))
                            {
                                File.Delete(denoisedFilePath);
                            }
                            if (deblur && deblurPro > 0 && File.Exists(deblurFinalActualPathAdd))
                            {
                                File.Delete(deblurFinalActualPathAdd);
                            }
                            // The red-eye file is deleted only when it was produced, tracked by
                            // success.
                            if (success)
                            {
                                File.Delete(imagefilenameResized);
                            }
                            if (denoiseSharpen && File.Exists(denoiseSharpenFilePath))
                            {
                                File.Delete(denoiseSharpenFilePath);
                            }
                        }
                        catch
                        { }
                    }

                }
                catch (Exception ex)
                {
                    // Any other failure leaves returnStatus false and is only logged when
                    // logProcess is set.
                    if (logProcess)
                    {
                        LogManage.WriteLog(LogLevelL4N.ERROR, ex.ToString());
                    }
                }
            }
            return returnStatus;
        }

        /// <summary>
        /// Limits the longer side to maxWidth with the ImageResizer library, keeping the aspect
        /// ratio, then pads both sizes to even numbers. For example, 6000 × 4000 with a limit of
        /// 2400 becomes 2400 × 1600, and 3001 × 5001 becomes 1440 × 2400 after padding.
        /// </summary>
        private static Image ImageResizer(Image image, int maxWidth)
        {
            Image img2 = null;
            int w = image.Width;
            int h = image.Height;
            // A square image counts as landscape and is limited by width.
            bool orizzontale = true;
            if (h > w)
            {
                orizzontale = false;
            }
            if (orizzontale)
            {
                if (w > maxWidth)
                {
                    img2 = ImageBuilder.Current.Build(image, new ResizeSettings("width=" + maxWidth));
                }
                else
                {
                    // An image already within the limit is not resized, but it still goes through
                    // the even-size step below.
                    img2 = image;
                }
            }    
            else
            {
                if (h > maxWidth)
                {
                    img2 = ImageBuilder.Current.Build(image, new ResizeSettings("height=" + maxWidth));
                }
                else
                {
                    img2 = image;
                }
            }

            // An odd width or height is raised by one and the image is stretched to fill it, so
            // downstream tools always receive even sizes.
            int wresiz = img2.Width;
            if (wresiz % 2 != 0)
            {
                wresiz = wresiz + 1;
            }
            int hresiz = img2.Height;
            if (hresiz % 2 != 0)
            {
                hresiz = hresiz + 1;
            }
            Bitmap image1 = new Bitmap(wresiz, hresiz);
            using (Graphics grImage1 = Graphics.FromImage(image1))
            {
                grImage1.DrawImage(img2, 0, 0, wresiz, hresiz);
            }
            // Only an intermediate made by the resizer is disposed; the caller's image is never
            // disposed here.
            if (img2 != image)
            {
                img2.Dispose();
            }
            return image1;
        }

        #endregion
    }
}
