/*
 * Prepares the main window when it loads: it fades the form in, makes sure a temporary folder
 * exists, reads or creates two small text files there, clears leftover files, picks the interface
 * language and, if a path was passed on the command line, shows that image in the picture box. The
 * temp folder path and separator built at the start are used by every later step. Files GDI+
 * cannot read are turned into a BMP copy in the temp folder, with two dcraw attempts as a last
 * resort. The EXIF orientation is then applied, view and filter state is reset, and a background
 * worker starts when processing is enabled. Most errors are caught and ignored, so a failing step
 * falls back to its default and the load goes on.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles the form's Load event. It returns early in two cases: when the temp folder still
        /// does not exist after the creation attempt, or when no decoder can read the command-line
        /// file. The first case also skips the language buttons, the culture switch and the number
        /// fix-ups further down.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Opacity is set to zero before FadeIn is called, so the form starts out invisible.
            Opacity = 0;
            FadeIn(this, 15);
            // MaximizedBounds is set to the working area of the screen that shows the form, which
            // leaves out the taskbar when the window is maximized.
            MaximizedBounds = Screen.FromHandle(this.Handle).WorkingArea;
            WindowState = FormWindowState.Normal;

            //check dir temp
            string separator;
            // The Separator app setting joins every path built in this method. A missing or blank
            // value falls back to "/", which Windows file APIs accept as well as a backslash. For
            // example, the default folder is the Documents path, then "/", then the fixed folder
            // name.
            separator = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["Separator"]) ? "/" : System.Configuration.ConfigurationManager.AppSettings["Separator"].Trim();
            string folderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + separator + "TorvaVikTemp"; //Documents
            // A non-blank TempPath setting replaces the default folder under Documents completely.
            // It is trimmed but not otherwise checked.
            string tempPath = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["TempPath"]) ? folderPath : System.Configuration.ConfigurationManager.AppSettings["TempPath"].Trim();
            if (!System.IO.Directory.Exists(tempPath))
            {
                // A failed creation is ignored here, because the second existence check below
                // tells the user about a missing folder.
                try
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                catch (Exception)
                {

                }
            }

            //check language
            bool isItalian = false;
            try
            {
                // Only the first two letters of the culture name are compared, so it-IT and it-CH
                // both count as Italian. A shorter name makes Substring throw, and the catch
                // leaves the language as English.
                if (System.Threading.Thread.CurrentThread.CurrentCulture.ToString().Substring(0, 2).ToLower() == "it")
                {
                    isItalian = true;
                }
            }
            catch
            { }

            // This becomes true only when the first line of the reminder check file reads 1. In
            // that case the Yes/No reminder dialog below is not shown.
            bool androidMessageDismissed = false;
            //check dir temp
            if (!System.IO.Directory.Exists(tempPath))
            {
                if (isItalian)
                {
                    xDialog.MsgBox.Show("ATTENZIONE! Creare manualmente la cartella: " + tempPath, "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                }
                else
                {
                    xDialog.MsgBox.Show("CAUTION! Create manually folder: " + tempPath, "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                }

                // The warning has been shown, and the load stops here without touching the
                // settings file, the culture or any command-line image.
                return;
            }
            else
            {
                // The reminder check file holds one line. A value of 0 means the reminder is
                // shown, and 1 means the user asked not to see it again. A missing file is created
                // with 0, and any write error is ignored, so the reminder still appears this time.
                if (!System.IO.File.Exists(tempPath + separator + "AndroidCheck.ini"))
                {
                    try
                    {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + separator + "AndroidCheck.ini", false))
                        {
                            sw.WriteLine("0");
                        }
                    }
                    catch (Exception)
                    { }
                }
                else
                {
                    // oneLine stays null when the file is empty or the read throws, and that null
                    // leads to the reset write below.
                    string oneLine = null;
                    using (System.IO.StreamReader file = new System.IO.StreamReader(tempPath + separator + "AndroidCheck.ini"))
                    {
                        try
                        {
                            oneLine = file.ReadLine();
                            if (!String.IsNullOrWhiteSpace(oneLine))
                            {
                                // Trim lets " 1 " count as dismissed. Any other non-blank value,
                                // such as 2, counts as not dismissed and is left in the file
                                // unchanged.
                                if (oneLine.Trim() == "1")
                                {
                                    androidMessageDismissed = true;
                                }
                            }

                        }
                        catch (Exception)
                        {

                        }
                    }

                    // An empty or blank first line is replaced with 0, so the next start finds a
                    // valid value.
                    if (String.IsNullOrWhiteSpace(oneLine))
                    {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + separator + "AndroidCheck.ini", false))
                        {
                            sw.WriteLine("0");
                        }
                    }
                }


                // The dialog asks whether to keep seeing the message. Yes leaves the file as it
                // is, and No stores 1 so the message is not shown again.
                if (androidMessageDismissed == false)
                {
                    DialogResult res;
                    if (isItalian)
                    {
                        res = xDialog.MsgBox.Show("Vai sul Playstore dal tuo tablet/smartphone Android e cerca Torvavik!\nVuoi ancora visualizzare questo messaggio?", "Torvavik per Android", xDialog.MsgBox.Buttons.YesNo, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                    }
                    else
                    {
                        res = xDialog.MsgBox.Show("Go to the Playstore from your Android tablet/smartphone and search for Torvavik!\nDo you still want to see this message?", "Torvavik Android", xDialog.MsgBox.Buttons.YesNo, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                    }

                    // Only an explicit No writes to the file. Any other result keeps the stored
                    // value, so the reminder returns on the next start.
                    if (res == DialogResult.No)
                    {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + separator + "AndroidCheck.ini", false))
                        {
                            sw.WriteLine("1");
                        }
                    }
                }


            }

            //check proc
            bool proc = true;

            try
            {
                // A missing settings file is created with the default line of semicolon-separated
                // key=value pairs. proc stays true here, which matches the proc=1 in those
                // defaults.
                if (!System.IO.File.Exists(tempPath + separator + "TorvavikSettingsDefinitiveVersion.ini"))
                {
                    try
                    {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + separator + "TorvavikSettingsDefinitiveVersion.ini", false))
                        {
                            // This default line is repeated in the rewrite further down. Both
                            // copies must stay the same, because either path can be the one that
                            // creates the file.
                            string textWrt = "original=1;denoise=0;level_shadows=1;denoise_level_shadows=0;denoise_level_shadows_lowsharp=1;denoise_level_shadows_highsharp=0;light_level_shadows=1;light_denoise_level_shadows=0;light_denoise_level_shadows_lowsharp=1;light_denoise_level_shadows_highsharp=0;denoise_level_redeye_lowsharp=1;denoise_level_redeye_highsharp=0;light_denoise_level_redeye_lowsharp=1;light_denoise_level_redeye_highsharp=0;level_shadows_lowsharp=0;light_level_shadows_lowsharp=0;version=3;format=jpg;jpeg=94;proc=1;resizeFolder=0;resizeWidthFolder=2400";
                            sw.WriteLine(textWrt);
                        }
                    }
                    catch (System.Exception)
                    { }
                }
                else
                {
                    System.Collections.Generic.List<string> settings = null;
                    // Only the first line of the settings file is read, and any later lines are
                    // ignored.
                    using (System.IO.StreamReader file = new System.IO.StreamReader(tempPath + separator + "TorvavikSettingsDefinitiveVersion.ini"))
                    {
                        try
                        {
                            // On an empty file ReadLine returns null and Split throws;
                            // settings then stays null, and the check below writes the
                            // defaults again.
                            settings = file.ReadLine().Split(';').ToList();

                            // A setting without '=' makes Split('=')[1] throw; the catch below
                            // then leaves proc true while settings is already filled, so the
                            // file is not rewritten. Only an exact "proc=0" turns processing off.
                            if (settings.Where(x => x.Split('=')[0] == "proc" && x.Split('=')[1] == "0").Count() > 0)
                            {
                                proc = false;
                            }

                        }
                        catch (Exception)
                        {

                        }
                    }

                    // This is reached only when the first line could not be read or split. proc is
                    // therefore still true, which again matches the proc=1 in the defaults written
                    // here.
                    if (settings == null)
                    {
                        try
                        {
                            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + separator + "TorvavikSettingsDefinitiveVersion.ini", false))
                            {
                                string textWrt = "original=1;denoise=0;level_shadows=1;denoise_level_shadows=0;denoise_level_shadows_lowsharp=1;denoise_level_shadows_highsharp=0;light_level_shadows=1;light_denoise_level_shadows=0;light_denoise_level_shadows_lowsharp=1;light_denoise_level_shadows_highsharp=0;denoise_level_redeye_lowsharp=1;denoise_level_redeye_highsharp=0;light_denoise_level_redeye_lowsharp=1;light_denoise_level_redeye_highsharp=0;level_shadows_lowsharp=0;light_level_shadows_lowsharp=0;version=3;format=jpg;jpeg=94;proc=1;resizeFolder=0;resizeWidthFolder=2400";
                                sw.WriteLine(textWrt);
                                settings = textWrt.Split(';').ToList();
                            }
                        }
                        catch (System.Exception)
                        { }
                    }
                }

            }
            catch (Exception)
            {
            }

            // ProcUrl and ProcFile both take the one proc flag, so proc=0 in the settings file
            // turns both off. The same flag decides below whether the background worker starts for
            // a command-line image.
            ProcUrl = proc;
            ProcFile = proc;

            try
            {
                // The folder normally exists here, because the method has already returned when it
                // is missing. The else branch removes files left over from earlier runs.
                if (!System.IO.Directory.Exists(tempPath))
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                else
                {
                    try
                    {
                        // File.Delete does not throw for a missing file, so this catch only
                        // handles files that cannot be removed. If the first delete throws, the
                        // second one is skipped.
                        System.IO.File.Delete(tempPath + separator + "readme.txt");
                        System.IO.File.Delete(tempPath + separator + "leggimi.txt");
                    }
                    catch (Exception)
                    { }


                    // Only the top level of the temp folder is swept. Every file is deleted except
                    // debug.txt and the three named settings and check files, and that includes
                    // the _fromraw.bmp copies from earlier runs. The name comparison is
                    // case-sensitive. A delete that throws ends the whole sweep through the outer
                    // catch.
                    string[] fileList = System.IO.Directory.GetFiles(tempPath, "*.*", System.IO.SearchOption.TopDirectoryOnly);
                    // delete one by one:
                    foreach (string fileToDelete in fileList.Where(s => System.IO.Path.GetFileName(s) != "debug.txt" && System.IO.Path.GetFileName(s) != "TorvavikSettingsDefinitiveVersion.ini" && System.IO.Path.GetFileName(s) != "AndroidCheck.ini" && System.IO.Path.GetFileName(s) != "DeblurCheck.ini").ToArray())
                    {
                        System.IO.File.Delete(fileToDelete);
                    }
                }
            }
            catch (Exception)
            {

            }

            // Later messages in this method test radioButtonIta.Checked rather than isItalian, so
            // the selection made here decides their language.
            if (isItalian)
            {
                radioButtonIta.Checked = true;
            }
            else
            {
                radioButtonEng.Checked = true;
            }

            // The culture is switched only after isItalian has been taken from the user's
            // culture, so the Italian/English choice still follows the system. From here on,
            // decimals format and parse with '.'.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(@"en-GB");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(@"en-GB");
            // Each control's text is rewritten with '.' as the decimal mark so it matches the
            // en-GB culture just set. For example, 1,5 becomes 1.5.
            huenumericUpDown.Text = huenumericUpDown.Text.Replace(',', '.');
            satnumericUpDown.Text = satnumericUpDown.Text.Replace(',', '.');
            brightnumericUpDown.Text = brightnumericUpDown.Text.Replace(',', '.');
            numericUpDownShadow.Text = numericUpDownShadow.Text.Replace(',', '.');
            contUpDown.Text = contUpDown.Text.Replace(',', '.');
            numericUpDownAutoLevel.Text = numericUpDownAutoLevel.Text.Replace(',', '.');

            // args[0] is the program's own path, so only a second argument is treated as an image
            // to open. Any further arguments are ignored.
            string[] args = Environment.GetCommandLineArgs();
            try
            {
                if (args.Length > 1)
                {
                    string file = args[1];
                    string file_ext = System.IO.Path.GetExtension(file);
                    Image loadedImage = null;

                    try
                    {
                        // ToLower makes the extension match case-insensitive, and a path with no
                        // extension falls through to the GDI+ branch. Each matched format is read
                        // by its own reader, saved as a BMP, and file is repointed to that copy.
                        // For example, photo.tga becomes photo_fromraw.bmp in the temp folder.
                        if (file_ext.ToLower() == ".pbm" || file_ext.ToLower() == ".pgm" || file_ext.ToLower() == ".pnm" || file_ext.ToLower() == ".ppm")
                        {
                            loadedImage = DmitryBrant.ImageFormats.PnmReader.Load(file);
                            // Because the copy sits in the temp folder, the next start's sweep
                            // deletes it.
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".tga")
                        {
                            loadedImage = DmitryBrant.ImageFormats.TgaReader.Load(file);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".pcc" || file_ext.ToLower() == ".pcx")
                        {
                            loadedImage = DmitryBrant.ImageFormats.PcxReader.Load(file);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".bw" || file_ext.ToLower() == ".rgb" || file_ext.ToLower() == ".rgba" || file_ext.ToLower() == ".sgi" || file_ext.ToLower() == ".int" || file_ext.ToLower() == ".inta")
                        {
                            loadedImage = DmitryBrant.ImageFormats.SgiReader.Load(file);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".ras" || file_ext.ToLower() == ".sun")
                        {
                            loadedImage = DmitryBrant.ImageFormats.RasReader.Load(file);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".dcm" || file_ext.ToLower() == ".dicom")
                        {
                            loadedImage = DmitryBrant.ImageFormats.DicomReader.Load(file);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".xpm")
                        {
                            loadedImage = DmitryBrant.ImageFormats.XpmReader.Load(file);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".cut")
                        {
                            loadedImage = DmitryBrant.ImageFormats.CutReader.Load(file);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else if (file_ext.ToLower() == ".webp")
                        {
                            // The whole WebP file is read into a byte array, and the decoder is
                            // given that array and its length.
                            byte[] webpBytes = System.IO.File.ReadAllBytes(file);

                            Imazen.WebP.SimpleDecoder dec = new Imazen.WebP.SimpleDecoder();
                            loadedImage = dec.DecodeFromBytes(webpBytes, webpBytes.Length);

                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        else
                        {
                            // The file is read into memory, because Image.FromStream needs its
                            // stream for as long as the image lives; no file is left open. Any
                            // file the branches above do not cover, or that GDI+ cannot decode,
                            // falls into the dcraw fallbacks.
                            loadedImage = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file)));
                        }
                    }
                    catch (System.Exception)
                    {
                        // This first fallback runs dcraw with -c, which writes the result to
                        // standard output, and -e, which extracts the embedded preview image. The
                        // dcraw path is relative, so it is resolved against the current working
                        // directory.
                        try
                        {
                            Process process = null;
                            ProcessStartInfo processInfo;
                            processInfo = new ProcessStartInfo("equalizer" + separator + "dcraw.exe", "-c -e \"" + file + "\"");
                            processInfo.RedirectStandardOutput = true;
                            // Reading StandardOutput requires RedirectStandardOutput set to true
                            // and UseShellExecute set to false. CreateNoWindow stops a console
                            // window from flashing up.
                            processInfo.UseShellExecute = false;
                            processInfo.CreateNoWindow = true;
                            process = Process.Start(processInfo);
                            // The image is decoded straight from the process's output stream and
                            // then saved as a _fromraw.bmp copy, the same way the reader branches
                            // above do it.
                            loadedImage = Image.FromStream(process.StandardOutput.BaseStream);
                            loadedImage.Save(tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp");
                            file = tempPath + separator + System.IO.Path.GetFileNameWithoutExtension(file) + "_fromraw.bmp";
                        }
                        catch (System.Exception)
                        {
                            // This second fallback copies the file into the temp folder,
                            // overwriting any earlier copy, and converts it to TIFF through the
                            // NDCRaw wrapper around the same dcraw.exe. The copy is then deleted,
                            // and file becomes the output name that dcraw reports, which is read
                            // into memory.
                            try
                            {
                                string newFile = tempPath + separator + System.IO.Path.GetFileName(file);
                                System.IO.File.Copy(file, newFile, true);

                                NDCRaw.DCRaw dcRaw = new NDCRaw.DCRaw(new NDCRaw.DCRawOptions { Format = NDCRaw.Format.Tiff, DCRawPath = "equalizer" + separator + "dcraw.exe" });
                                NDCRaw.DCRawResult result = dcRaw.Convert(newFile);
                                System.IO.File.Delete(newFile);
                                file = result.OutputFilename;
                                loadedImage = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file)));

                            }
                            catch (System.Exception)
                            {
                                // This is reached only after all three decoding attempts have
                                // failed. The message language follows the radio button, and the
                                // method returns before the picture box or any view state is
                                // changed.
                                if (radioButtonIta.Checked)
                                {
                                    xDialog.MsgBox.Show("File non supportato", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                                }
                                else
                                {
                                    xDialog.MsgBox.Show("Not supported file", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
                                }

                                return;
                            }
                        }
                    }

                    // 0x0112 is the EXIF Orientation tag. The first byte of its value is compared
                    // with 2 to 8, and each of those values selects one RotateFlip call, while 1
                    // or a missing tag leaves the image unchanged. For example, a value of 6
                    // selects Rotate90FlipNone.
                    PropertyItem orientation = loadedImage.PropertyItems.Select(x => x).FirstOrDefault(x => x.Id == 0x0112);
                    if (orientation != null)
                    {
                        if (orientation.Value != null)
                        {
                            if (orientation.Value.Count() > 0)
                            {
                                byte orientationValue = orientation.Value[0];
                                if (orientationValue == 2)
                                {
                                    // mirror the image
                                    loadedImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
                                }

                                if (orientationValue == 3)
                                {
                                    loadedImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                }

                                if (orientationValue == 4)
                                {
                                    // mirror the image
                                    loadedImage.RotateFlip(RotateFlipType.Rotate180FlipX);
                                }

                                if (orientationValue == 5)
                                {
                                    // mirror the image
                                    loadedImage.RotateFlip(RotateFlipType.Rotate90FlipX);
                                }

                                if (orientationValue == 6)
                                {
                                    loadedImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                }

                                if (orientationValue == 7)
                                {
                                    // mirror the image
                                    loadedImage.RotateFlip(RotateFlipType.Rotate270FlipX);
                                }

                                if (orientationValue == 8)
                                {
                                    loadedImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                }
                            }
                        }
                    }


                    // The previous image is disposed before it is replaced, which releases its
                    // GDI+ resources.
                    if (pictureBox1.Image != null)
                    {
                        pictureBox1.Image.Dispose();
                    }

                    // openFile.FileName records the path that was actually loaded. For converted
                    // formats this is the _fromraw.bmp copy or the TIFF from dcraw, not the
                    // original argument.
                    openFile.FileName = file;
                    pictureBox1.Image = loadedImage;

                    // get the rectangle
                    Rectangle imageRect = GetImageRectangle();
                    // XR1 to HR1 take the image rectangle that GetImageRectangle returns, read
                    // after the new image has been assigned to pictureBox1.
                    XR1 = imageRect.X;
                    YR1 = imageRect.Y;
                    WR1 = imageRect.Width;
                    HR1 = imageRect.Height;
                    // The flags, images and labels from any earlier apply are cleared, so the new
                    // image starts without a filtered result.
                    isApply = false;
                    filteredImage = null;
                    filteredSecondImage = null;
                    secondApply = false;
                    label5.Text = "";
                    label8.Text = "";
                    pictureBoxChange.Visible = false; pictureBoxMouse.Visible = false;

                    // Rotation and flip counters start from zero because orientation was already
                    // applied to loadedImage.
                    rotation = 0;
                    flipy = 0;
                    flipx = 0;
                    // When proc is false, no worker is started for the loaded image.
                    if (proc == true)
                    {
                        // A busy worker is aborted and disposed before a new one is created, so
                        // the old run cannot finish on top of the new image.
                        if (backgroundWorker2 != null && backgroundWorker2.IsBusy)
                        {
                            backgroundWorker2.Abort();
                            backgroundWorker2.Dispose();
                            backgroundWorker2 = null;
                        }

                        // A new worker instance is created and its DoWork and RunWorkerCompleted
                        // handlers are attached before RunWorkerAsync starts it.
                        backgroundWorker2 = new AbortableBackgroundWorker();
                        backgroundWorker2.WorkerSupportsCancellation = true;
                        backgroundWorker2.DoWork += backgroundWorker2_DoWork;
                        backgroundWorker2.RunWorkerCompleted += backgroundWorker2_RunWorkerCompleted;
                        backgroundWorker2.RunWorkerAsync();
                    }
                }

            }
            catch (Exception)
            {

            }
        }
    }
}
