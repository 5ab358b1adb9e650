/*
 * Loads an image file dropped onto the main form and handles several smaller form events. On
 * drag-enter, the handler reads or creates a one-line settings file in a temp folder, then decodes
 * the first dropped file through a chain of readers: a format-specific reader chosen by extension
 * (or GDI+), then dcraw writing to standard output, then dcraw through NDCRaw producing a TIFF. It
 * applies the EXIF orientation and puts the image in pictureBox1, resetting crop, filter and
 * transform state. If the settings file or ProcDrop allows it, it starts a fresh backgroundWorker2
 * to process the image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using Imazen.WebP;

namespace EqualizeImageTool
{
    public partial class Form1 : Form
    {                  
        /// <summary>
        /// The check skips the event raised when this button is being unchecked, so changeLanguage
        /// runs only for the language just selected.
        /// </summary>
        private void radioButtonIta_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonIta.Checked)
            {
                changeLanguage();
            }
        }

        /// <summary>
        /// Same guard as the Italian button: only the newly checked language triggers
        /// changeLanguage.
        /// </summary>
        private void radioButtonEng_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonEng.Checked)
            {
                changeLanguage();
            }
        }

        /// <summary>
        /// Both '.' and ',' are rewritten to the first character of the current culture's decimal
        /// separator, so either key enters a decimal point the control can parse; under a culture
        /// whose separator is ',', a typed '.' arrives as ','. All other keys pass through
        /// unchanged.
        /// </summary>
        private void huenumericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') || e.KeyChar.Equals(','))
            {
                e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
            }
        }

        /// <summary>
        /// Same decimal-key mapping as the hue field, applied to the saturation field.
        /// </summary>
        private void satnumericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') || e.KeyChar.Equals(','))
            {
                e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
            }
        }

        /// <summary>
        /// Same decimal-key mapping, applied to the brightness field.
        /// </summary>
        private void brightnumericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') || e.KeyChar.Equals(','))
            {
                e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
            }
        }

        /// <summary>
        /// Same decimal-key mapping, applied to the contrast field.
        /// </summary>
        private void contUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') || e.KeyChar.Equals(','))
            {
                e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
            }
        }
       
        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            
        }
        
        /// <summary>
        /// Does all of the drop handling when the drag enters the form: it loads settings, decodes
        /// the first file, shows it and optionally starts processing.
        /// </summary>
        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // Drops are ignored while Application.UseWaitCursor is set, leaving the current image
            // and any running work untouched.
            if (Application.UseWaitCursor)
            {
                return;
            }
            // The separator comes from the "Separator" app setting, trimmed, and defaults to "/"
            // when that setting is missing or blank. Every path built below is joined with it,
            // including the dcraw executable path.
            string separator = String.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Separator"]) ? "/" : ConfigurationManager.AppSettings["Separator"].Trim();
            // The default temp folder is the user's Documents folder, the separator and a fixed
            // subfolder name. Nothing in this method creates that folder.
            var myDocs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + separator + "TorvaVikTemp";
            
            // A non-blank "TempPath" app setting replaces the default folder. The settings file
            // and all converted copies are written there.
            var tmpPathFolder = String.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? myDocs : ConfigurationManager.AppSettings["TempPath"].Trim();
            // FileDrop data is the array of dropped paths. It is null when the drag carries no
            // files, and then the method does nothing.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {
                // proc starts as true, so processing follows the load unless the settings file
                // holds exactly "proc=0" or ProcDrop says otherwise.
                bool proc = true;
                // Any I/O failure while reading or writing the settings is swallowed, and the
                // image still loads with proc as it stands.
                try
                {
                    // When the settings file does not exist, it is created with one default line.
                    if (!File.Exists(tmpPathFolder + separator + "TorvavikSettingsDefinitiveVersion.ini"))
                    {                        
                        using (StreamWriter sw = new StreamWriter(tmpPathFolder + separator + "TorvavikSettingsDefinitiveVersion.ini", false))
                        {
                            // The settings are a single line of key=value pairs separated by ';'.
                            // This default contains proc=1.
                            string toWrite = "original=1;denoise=0;level_shadows=1;denoise_level_shadows=0;denoise_level_shadows_lowsharp=1;denoise_level_shadows_highsharp=0;light_level_shadows=1;light_denoise_level_shadows=0;light_denoise_level_shadows_lowsharp=1;light_denoise_level_shadows_highsharp=0;denoise_level_redeye_lowsharp=1;denoise_level_redeye_highsharp=0;light_denoise_level_redeye_lowsharp=1;light_denoise_level_redeye_highsharp=0;level_shadows_lowsharp=0;light_level_shadows_lowsharp=0;version=3;format=jpg;jpeg=94;proc=1;resizeFolder=0;resizeWidthFolder=2400";
                            sw.WriteLine(toWrite);
                        }
                    }
                    else
                    {
                        List<String> settings = null; 
                        using (StreamReader sr = new StreamReader(tmpPathFolder + separator + "TorvavikSettingsDefinitiveVersion.ini"))
                        {
                            try
                            {
                                // Only the first line is read. On an empty file ReadLine returns
                                // null, the Split throws, settings stays null, and the defaults
                                // are rewritten below.
                                settings = sr.ReadLine().Split(';').ToList();
                                // An entry without "=" throws IndexOutOfRange here; the catch
                                // leaves proc as it was, but settings is already assigned, so
                                // the file is not rewritten.
                                if (settings.Where(x => x.Split('=')[0] == "proc" && x.Split('=')[1] == "0").Count() > 0)
                                {
                                    // Only an exact "proc" key with value "0" turns processing
                                    // off. For example, "proc=1", or "proc=0" with a stray space,
                                    // leaves proc true.
                                    proc = false;
                                }                                
                            } catch (Exception) { }
                        }

                        // settings is still null only when reading failed before the first
                        // assignment. In that case the file is overwritten with the same defaults.
                        if (settings == null)
                        {
                            using (StreamWriter sw = new StreamWriter(tmpPathFolder + separator + "TorvavikSettingsDefinitiveVersion.ini", false))
                            {
                                String toWrite = "original=1;denoise=0;level_shadows=1;denoise_level_shadows=0;denoise_level_shadows_lowsharp=1;denoise_level_shadows_highsharp=0;light_level_shadows=1;light_denoise_level_shadows=0;light_denoise_level_shadows_lowsharp=1;light_denoise_level_shadows_highsharp=0;denoise_level_redeye_lowsharp=1;denoise_level_redeye_highsharp=0;light_denoise_level_redeye_lowsharp=1;light_denoise_level_redeye_highsharp=0;level_shadows_lowsharp=0;light_level_shadows_lowsharp=0;version=3;format=jpg;jpeg=94;proc=1;resizeFolder=0;resizeWidthFolder=2400";
                                sw.WriteLine(toWrite);
                                settings = toWrite.Split(';').ToList();
                            }
                        }
                    }
                }catch(Exception){}
                // Only the first dropped path is loaded, and any further files are ignored.
                string fileName = files[0];
                // The extension includes the leading dot and is compared in lower case, so ".TGA"
                // matches ".tga".
                string extensionFile = Path.GetExtension(fileName);
                Image originalImage = null;
                try
                {
                    // Formats GDI+ cannot open are decoded by a dedicated reader and saved into
                    // the temp folder. fileName is then pointed at that copy, so later steps use
                    // it instead of the source. For example, "scan.pgm" becomes temp folder +
                    // separator + "scan_fromraw.bmp".
                    if (extensionFile.ToLower() == ".pbm" || extensionFile.ToLower() == ".pgm" || extensionFile.ToLower() == ".pnm" || extensionFile.ToLower() == ".ppm")
                    {
                        originalImage = DmitryBrant.ImageFormats.PnmReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".tga")
                    {
                        originalImage = DmitryBrant.ImageFormats.TgaReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".pcc" || extensionFile.ToLower() == ".pcx")
                    {
                        originalImage = DmitryBrant.ImageFormats.PcxReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".bw" || extensionFile.ToLower() == ".rgb" || extensionFile.ToLower() == ".rgba" || extensionFile.ToLower() == ".sgi" || extensionFile.ToLower() == ".int" || extensionFile.ToLower() == ".inta")
                    {
                        originalImage = DmitryBrant.ImageFormats.SgiReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".ras" || extensionFile.ToLower() == ".sun")
                    {
                        originalImage = DmitryBrant.ImageFormats.RasReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".dcm" || extensionFile.ToLower() == ".dicom")
                    {
                        originalImage = DmitryBrant.ImageFormats.DicomReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".xpm")
                    {
                        originalImage = DmitryBrant.ImageFormats.XpmReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".cut")
                    {
                        originalImage = DmitryBrant.ImageFormats.CutReader.Load(fileName);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else if (extensionFile.ToLower() == ".webp")
                    {
                        // WebP files are read whole into memory, decoded from the byte array, and
                        // copied to the temp folder like the other converted formats.
                        SimpleDecoder decoder = new SimpleDecoder();
                        var bytes = System.IO.File.ReadAllBytes(fileName);
                        originalImage = decoder.DecodeFromBytes(bytes, bytes.Length);
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    else
                    {
                        // GDI+ needs its source stream alive for the Image's lifetime, so the
                        // file is read into memory rather than left open and locked.
                        originalImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));
                    }
                }
                catch (Exception)
                {
                    // Any exception in the first attempt, whether a reader failing or GDI+
                    // rejecting the data, falls back here. dcraw.exe is run from the "equalizer"
                    // folder, relative to the working directory, with -c -e, and its standard
                    // output is decoded directly as an image.
                    try
                    {
                        originalImage = Image.FromStream(Process.Start(new ProcessStartInfo("equalizer" + separator + "dcraw.exe")
                        {
                            Arguments = "-c -e \"" + fileName + "\"",
                            RedirectStandardOutput = true,
                            UseShellExecute = false,
                            CreateNoWindow = true
                        }).StandardOutput.BaseStream);
                        // The dcraw result is saved to the temp folder, and fileName is redirected
                        // to it, as in the reader branches.
                        originalImage.Save(tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp");
                        fileName = tmpPathFolder + separator + Path.GetFileNameWithoutExtension(fileName) + "_fromraw.bmp";
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // The second fallback copies the source into the temp folder,
                            // overwriting any same-named copy. NDCRaw then converts that copy to
                            // TIFF through the same dcraw.exe.
                            String inputPathFile = tmpPathFolder + separator + Path.GetFileName(fileName);
                            File.Copy(fileName, inputPathFile, true);
                            NDCRaw.DCRawResult result = new NDCRaw.DCRaw(new NDCRaw.DCRawOptions
                            {
                                Format = NDCRaw.Format.Tiff,
                                DCRawPath = @"equalizer" + separator + "dcraw.exe"
                            }).Convert(inputPathFile);
                            // The temporary input copy is deleted once conversion returns.
                            // fileName becomes the TIFF that NDCRaw reports.
                            File.Delete(inputPathFile);
                            fileName = result.OutputFilename;
                            // The TIFF is read fully into memory before decoding, so the image
                            // holds no open handle on that file.
                            originalImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));                            
                        } catch (Exception)
                        {
                            // When all three attempts fail, a message is shown in the selected
                            // language and the method returns. The previous image, its state and
                            // any running worker are left as they were.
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

                // Property 0x0112 is the EXIF Orientation tag, and only the first byte of its
                // value is used. Values 2 to 8 map to a RotateFlip that makes the image display
                // upright. A value of 1, a missing tag or any other value leaves the pixels as
                // decoded.
                var orientationTag = originalImage.PropertyItems.Select(x => x).FirstOrDefault(x => x.Id == 0x0112);
                if (orientationTag != null && orientationTag.Value != null && orientationTag.Value.Count() > 0)
                {
                    var orientation = orientationTag.Value[0];
                    // For example, a camera held sideways writes 6, which is undone by a 90-degree
                    // clockwise rotation.
                    if (orientation == 2)
                    {
                        originalImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    }
                    if (orientation == 3)
                    {
                        originalImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    if (orientation == 4)
                    {
                        originalImage.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                    if (orientation == 5)
                    {
                        originalImage.RotateFlip(RotateFlipType.Rotate90FlipX);
                    }
                    if (orientation == 6)
                    {
                        originalImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    if (orientation == 7)
                    {
                        originalImage.RotateFlip(RotateFlipType.Rotate270FlipX);
                    }
                    if (orientation == 8)
                    {
                        originalImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                }

                // The previous image is disposed before replacement, which releases its GDI+
                // handle.
                if (pictureBox1.Image != null)
                {
                    // Disposing the old image before replacing it releases its bitmap memory and
                    // handle.
                    pictureBox1.Image.Dispose();
                }                                
                // openFile.FileName receives the path that was actually decoded. For converted
                // formats that is the temp copy, not the dropped file.
                openFile.FileName = fileName;
                // Any crop selection belonging to the previous image is cleared before the new one
                // is shown.
                removeCrop();
                // The crop button caption is reset in the selected language, since a crop may have
                // changed it.
                if (radioButtonIta.Checked)
                {
                    cButtonCrop.Text = "Croppa";
                }
                else
                {
                    cButtonCrop.Text = "Crop";                    
                }
                // The decoded, orientation-corrected image becomes the displayed image.
                pictureBox1.Image = originalImage;
                // GetImageRectangle gives where the image is
                // drawn inside the control; the R1 fields store that rectangle for later
                // coordinate mapping. It must run after the new image is assigned so it reflects
                // the new size.
                var imageRect = GetImageRectangle();
                XR1 = imageRect.X;
                YR1 = imageRect.Y;
                WR1 = imageRect.Width;
                HR1 = imageRect.Height;
                // Filter results and the apply flags are cleared, so nothing computed for the
                // previous image stays attached to the new one.
                isApply = false;
                filteredImage = null;
                filteredSecondImage = null;
                secondApply = false;
                // Status labels are emptied, and the overlay picture boxes are hidden until new
                // results exist.
                label5.Text = "";
                label8.Text = "";
                pictureBoxChange.Visible = false;
                pictureBoxMouse.Visible = false;                
                // Rotation and flip counters restart at zero, because the new image carries none
                // of the user's earlier transforms.
                rotation = 0;
                flipy = 0;
                flipx = 0;

                // A non-null ProcDrop overrides the settings file. For example, with proc=0 in the
                // file and ProcDrop true, processing runs; with ProcDrop null, the file value
                // decides.
                proc = ProcDrop ?? proc;
                if (proc)
                {
                    // A worker that is still running on the previous image is aborted and
                    // disposed, so only one processing run targets the displayed image.
                    if (backgroundWorker2 != null && backgroundWorker2.IsBusy)
                    {
                        backgroundWorker2.Abort();
                        backgroundWorker2.Dispose();
                        backgroundWorker2 = null;
                    }
                    // A new worker is built for each drop. Its DoWork and completion handlers are
                    // attached before RunWorkerAsync, so neither event can be missed.
                    backgroundWorker2 = new AbortableBackgroundWorker();
                    backgroundWorker2.WorkerSupportsCancellation = true;
                    backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
                    backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker2_RunWorkerCompleted);
                    backgroundWorker2.RunWorkerAsync();
                }
            }
        }
       
        /// <summary>
        /// The shadow amount and panel3 stay enabled only while HDR equalization is checked.
        /// </summary>
        private void equalizeHDR_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownShadow.Enabled = equalizeHDR.Checked;
            panel3.Enabled = equalizeHDR.Checked;            
        }       

        /// <summary>
        /// Both sharpening panels follow the sharpening checkbox.
        /// </summary>
        private void sharpchk_CheckedChanged(object sender, EventArgs e)
        {
            panel2.Enabled = sharpchk.Checked;
            panel12.Enabled = sharpchk.Checked;
        }       

        /// <summary>
        /// Same decimal-key mapping as the other numeric fields, applied to the shadow amount.
        /// </summary>
        private void numericUpDownShadow_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') || e.KeyChar.Equals(','))
            {
                e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
            }
        }        

        /// <summary>
        /// OpenUrlForm opens only when Application.OpenForms has no form with that name, so
        /// repeated clicks cannot stack copies. Its labels, title and tooltip are set in the
        /// selected language. Its process checkbox starts from ProcUrl. The dialog is shown
        /// modally.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (Application.OpenForms["OpenUrlForm"] == null)
            {
                OpenUrlForm f = new OpenUrlForm();
                if (radioButtonIta.Checked)
                {
                    // The named controls are looked up in the form's top-level Controls collection
                    // by their Name.
                    f.Controls["label1"].Text = "Incolla l'url completo di una immagine del web";
                    f.Controls["button1"].Text = "Importa";
                    f.formTitleBarControl1.Title = "Apri Url";
                    var processChk = (CheckBox)f.Controls["checkBoxProcess"];
                    processChk.Text = "Processa direttamente";
                    processChk.Checked = ProcUrl;
                    f.toolTipProcess.SetToolTip(processChk, "Se selezioni il flag, la foto sarà processata direttamente dopo aver cliccato su Importa");
                }
                else
                {
                    f.Controls["label1"].Text = "Paste complete url of web image";
                    f.Controls["button1"].Text = "Import";
                    f.formTitleBarControl1.Title = "Open Url";
                    var processChk = (CheckBox)f.Controls["checkBoxProcess"];
                    processChk.Text = "Process directly";
                    processChk.Checked = ProcUrl;
                    f.toolTipProcess.SetToolTip(processChk, "If you check it, photo will be processed directly after click on Import");
                }
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Hands a fixed donation web address to Process.Start, which opens it with the system's
        /// default handler for web links.
        /// </summary>
        private void pictureBox4_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=YOUR_PAYPAL_BUTTON_ID&lc=IT&item_name=TORVAVIK&currency_code=EUR&bn=PP%2dDonationsBF%3abtn_donateCC_LG%2egif%3aNonHosted");
        }
    }
}
