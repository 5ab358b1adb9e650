/*
 * Saves the opened photo with the chosen corrections, running as a BackgroundWorker's DoWork
 * handler so the form stays responsive. When deblur is checked and deblurPro is 0, it orients and
 * downsizes the photo and uploads it to a web service with RestSharp. It then requests processing
 * with the form's settings and the crop mapped from the on-screen selection, and writes the
 * downloaded result straight to the destination. Otherwise, or when the user agrees to go on after
 * the online step fails, it writes an oriented bitmap to a temp folder and chains external
 * executables (red-eye, equalization, optional deblur, denoise and a sharpen-only pass), each
 * reading the file the step before it left. The chosen final intermediate file is cropped, encoded
 * by destination extension and passed with the original image properties to
 * WriteNewDescriptionInImage, and temp files are removed; the form fields rotation, flipx, flipy,
 * rect, actual, processId and XR1 to HR1 are read or updated along the way.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using RestSharp;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Threading;
using Cropper;
using ImageResizer;
using static Torvavik.Torvavik;
using Point = System.Drawing.Point;

namespace EqualizeImageTool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs on a worker thread, and e.Argument must be a SaveInfo carrying the destination
        /// Filename, Resize, ResizeFactor, Mode and Jpegquality. Failures that escape the inner
        /// handlers end in the outer catch, which shows a dialog and does not rethrow, so the
        /// handler returns normally even when saving fails.
        /// </summary>
        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            // Controls belong to the UI thread, so the buttons are disabled through BeginInvoke,
            // which queues the change and does not wait for it. StopBtn is the one button enabled
            // during the save; this method itself never turns the others back on.
            this.BeginInvoke((MethodInvoker)delegate ()
            {
                StopBtn.Enabled = true;
                OpenFileBtn.Enabled = false;
                button6.Enabled = false;
                folderbtn.Enabled = false;
                buttonrotate.Enabled = false;
                ApplyBtn.Enabled = false;
                ResetBtn.Enabled = false;
                saveBtn.Enabled = false;
                button7.Enabled = false;
                cButton1.Enabled = false;
                cButton2.Enabled = false;
                cButtonCrop.Enabled = false;
                button1.Enabled = false;
                button2.Enabled = false;
                button3.Enabled = false;
                button4.Enabled = false;
                btnEmpty.Enabled = false;
            });
            // Everything below runs inside one try. Any exception not caught by a nested handler
            // resets the cursor and is reported in the language selected by radioButtonIta.
            try
            {
                // A missing or unparsable debug setting leaves debug false. When it is true, each
                // stage appends a timestamped line to debug.txt in the temp path, and the output
                // of each child process is captured into the same log.
                bool debug = false;
                bool.TryParse(System.Configuration.ConfigurationManager.
              AppSettings["debug"], out debug);
                // The separator joins every path built here, including the relative executable
                // paths under the equalizer folder. It defaults to "/" when the setting is blank
                // and is trimmed otherwise.
                string separator = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Separator"]) ? "/" : ConfigurationManager.AppSettings["Separator"].Trim();
                // The default temp folder is the user's Personal folder plus TorvaVikTemp, and a
                // non-blank TempPath setting replaces it. Every intermediate file and the debug
                // log are written there, and nothing in this method creates the folder, so it has
                // to exist beforehand.
                string tempDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + separator + "TorvaVikTemp";
                string tempPath = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? tempDir : ConfigurationManager.AppSettings["TempPath"].Trim();
                string debugStr = "";
                // The cast throws InvalidCastException if the worker was started with another
                // argument type, and that exception lands in the outer catch.
                SaveInfo si = (SaveInfo)e.Argument;
                if (debug)
                {
                    debugStr = DateTime.Now + "\n - ---------------START SAVE PROCESS----------------" + Environment.NewLine;
                    File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                    debugStr = DateTime.Now + " - Importo la foto originale" + Environment.NewLine;
                    File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                }
                // Cursor.Current is set on the UI thread, while UseWaitCursor is set directly from
                // here. Both are reset on each exit path: online success, the user declining local
                // processing, normal completion and the outer catch.
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    Cursor.Current = Cursors.WaitCursor;
                });
                Application.UseWaitCursor = true;
                // retRemoveBlur stays null unless the online pipeline downloads a result. Null or
                // empty later means the online step produced nothing.
                byte[] retRemoveBlur = null;
                int deblurPro = 0;
                // deblurPro picks the deblur route. A value of 0, which is also the result when
                // the setting is missing or not a number, uses the online service. Values 1 and 2
                // run a local executable after equalization. Any other value runs no deblur step
                // at all, so the chain keeps the undeblurred file.
                int.TryParse(ConfigurationManager.AppSettings["deblurPro"], out deblurPro);
                // The source path is read once here for the local pipeline; the online block reads
                // openFile.FileName directly.
                string sourceFileName = openFile.FileName;
                // The online route is taken only when deblur is checked and deblurPro is 0. A
                // successful download returns from the method before the local pipeline starts.
                if (checkBoxDeblur.Checked && deblurPro == 0)
                {
                    // Any exception in the upload, process and download sequence is swallowed.
                    // retRemoveBlur then stays null, so the dialog below can ask whether to
                    // process locally.
                    try
                    {
                        // All three requests (upload, process, download) go to this base URL, and
                        // a non-blank deblurServiceUrl setting replaces the built-in default.
                        string urlAuth = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["deblurServiceUrl"]) ? "https://www.torvavik.example" : ConfigurationManager.AppSettings["deblurServiceUrl"].Trim();
                        string postAuth = "api/TorvaVik/DranerexUpload";
                        var client4 = new RestClient(urlAuth);                 
                        // The request is created with the XML data format and switched to JSON
                        // before it runs. The timeout is 60000 ms, as it is for the other two
                        // requests.
                        RestRequest request4 = new RestRequest(postAuth, Method.POST, DataFormat.Xml);
                        request4.Timeout = 60000; //1 minuto
                        byte[] data = null;                       
                        Image bm3 = null;
                        // The stream stays open while img is in use, because an image loaded from
                        // a stream can keep reading from it. It is closed only after the encoded
                        // upload copy has been read back.
                        FileStream fileStream = new FileStream(openFile.FileName, FileMode.Open, FileAccess.Read);
                        Image img = Image.FromStream(fileStream);
                        //Ruota Foto in base ad informazioni interne
                        PropertyItem[] propItems = img.PropertyItems;
                        // Property 274 is the EXIF Orientation tag. propItems is kept so that the
                        // same properties can be passed to WriteNewDescriptionInImage for the
                        // temporary JPEG.
                        PropertyItem propItem = propItems.Select(x => x)
                                        .Where(x => x.Id == 274).FirstOrDefault();
                        if (propItem != null && propItem.Value != null && propItem.Value.Count() > 0)
                        {
                            // Values 2 to 8 are undone with the matching RotateFlip, so the
                            // picture is processed upright; a value of 6, for example, turns it 90
                            // degrees clockwise. A value of 1, any other value or a missing tag
                            // leaves the pixels as stored.
                            byte val = propItem.Value[0];
                            if (val == 2) img.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            if (val == 3) img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            if (val == 4) img.RotateFlip(RotateFlipType.Rotate180FlipX);
                            if (val == 5) img.RotateFlip(RotateFlipType.Rotate90FlipX);
                            if (val == 6) img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            if (val == 7) img.RotateFlip(RotateFlipType.Rotate270FlipX);
                            if (val == 8) img.RotateFlip(RotateFlipType.Rotate270FlipNone);                          
                        }                    
                        // The user's rotation is applied after the EXIF correction, as 90, 180 or
                        // 270 degrees. Any other value, including 0, applies none.
                        if (rotation == 90)
                        {
                            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        }
                        else if (rotation == 180)
                        {
                            img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        }
                        else if (rotation == 270)
                        {
                            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        }
                        // Rotate180FlipX equals a vertical flip, so flipx at 180 mirrors the
                        // picture top to bottom. flipy at 180 mirrors it left to right, and both
                        // flips may apply in turn.
                        if (flipx == 180)
                        {
                            img.RotateFlip(RotateFlipType.Rotate180FlipX);
                        }
                        if (flipy == 180)
                        {
                            img.RotateFlip(RotateFlipType.RotateNoneFlipX);
                        }
                       
                        Image temp = null;
                        // With Resize on, the user's factor and mode are applied first, and that
                        // result is scaled again with 2400 and "default". Without Resize, only the
                        // 2400 step runs. temp is disposed further down only in the Resize branch,
                        // the only branch that assigns it.
                        if (si.Resize == true)
                        {
                            temp = ImageResizer(img, si.ResizeFactor, si.Mode);
                            bm3 = ImageResizer(temp, 2400, "default");
                        }
                        else
                        {
                            bm3 = ImageResizer(img, 2400, "default");
                        }
                        // The upload copy is encoded as JPEG at quality 94 through ImageResizer's
                        // query-string settings and written as <name>tempdeblur.jpg in the temp
                        // folder.
                        string querystring = "format=jpg&quality=94";
                        string filenameout = tempPath + separator + Path.GetFileNameWithoutExtension(openFile.FileName) + "tempdeblur.jpg";
                        global::ImageResizer.ImageBuilder.Current.Build(bm3, filenameout, new ResizeSettings(querystring));
                        // The original property items go to WriteNewDescriptionInImage for the
                        // temp JPEG before its bytes are read, so the upload carries whatever that
                        // call writes.
                        WriteNewDescriptionInImage(filenameout, "image/jpeg", propItems);
                        // The encoded file is reopened to learn its width and height. WW and HW,
                        // not the original size, are the base for mapping the selection, because
                        // the service receives this downsized image.
                        FileStream fileStream2 = new FileStream(filenameout, FileMode.Open, FileAccess.Read);
                        Image bm4 = Image.FromStream(fileStream2);                                          
                        data = File.ReadAllBytes(filenameout);                                               
                        int WW= bm4.Width;
                        int HW= bm4.Height;
                        // Both streams are closed and every image is disposed before the temp file
                        // is deleted below. A stream still open on filenameout would make that
                        // delete fail, and such a failure is ignored there.
                        fileStream.Close();
                        fileStream2.Close();                       
                        img.Dispose();
                        bm4.Dispose();
                        if (si.Resize == true)
                        {
                            temp.Dispose();
                        }
                        bm3.Dispose();
                        // The crop values stay 0 unless a partial selection is mapped, and all
                        // zeros are what the service receives for the whole picture.
                        int newx = 0;
                        int newy = 0;
                        int neww = 0;
                        int newh = 0;
                        IRestResponse<RetPath> response;
                        // iscompleteimage marks a selection that covers the whole drawn picture;
                        // in that case no crop is sent.
                        bool iscompleteimage = false;
                        if (rect != null)
                        {
                           
                            // The selection rectangle is in PictureBox control coordinates.
                            // GetImageRectangle gives the
                            // area where the zoomed image is actually drawn, so the selection can
                            // be mapped onto the picture.
                            Rectangle bounds = GetImageRectangle();
                            // XR1, YR1, WR1 and HR1 are assigned without a declaration here, so
                            // this overwrites whatever they held with the current drawn-image
                            // bounds.
                            XR1 = bounds.X;
                            YR1 = bounds.Y;
                            WR1 = bounds.Width;
                            HR1 = bounds.Height;                           
                            int offCRx = 0;
                            int offCRy = 0;
                            // iw1 and ih1 are the pixel size of the uploaded JPEG, the space the
                            // selection is mapped into.
                            int iw1 = WW;
                            int ih1 = HW;
                            int r1x = rect.rect.X;
                            int r1y = rect.rect.Y;
                            int rw = rect.rect.Width;
                            int rh = rect.rect.Height;
                           
                            // The selection counts as the whole picture when it equals the drawn
                            // bounds. On an axis where the bounds start at 0, the position may
                            // also be 1 and the size one pixel smaller. Example: bounds (0, 50,
                            // 600, 400) with selection (1, 50, 599, 400) is complete. The width
                            // test uses XR1 and the height test uses YR1 to choose the tolerant
                            // form.
                            if ((XR1 == 0 ? (r1x == 0 || r1x == 1) : XR1 == r1x) && (YR1 == 0 ? (r1y == 0 || r1y == 1) : YR1 == r1y) && (XR1 == 0 ? (rw == WR1 || rw == WR1 - 1) : WR1 == rw) && (YR1 == 0 ? (rh == HR1 || rh == HR1 - 1) : HR1 == rh))
                            {
                                iscompleteimage = true;
                            }
                            // Offsets are made relative to the picture's top-left corner inside
                            // the control before scaling. Example: bounds X 100 and WR1 600 with
                            // an image width of 2400 give widthFactor 4. A selection X of 250
                            // becomes 150 and then newx 600, and a selection width of 200 becomes
                            // neww 800.
                            r1x = r1x - XR1;
                            r1y = r1y - YR1;
                            int trimm = 0;
                            int trimm2 = 0;
                            //adatto le dimensioni della zoomed image nella dimensione effettiva foto
                            double widthFactor = (double)iw1 / WR1;
                            double heightFactor = (double)ih1 / HR1;
                            newx = MyRound(r1x * widthFactor) - trimm;
                            newy = MyRound(r1y * heightFactor) - trimm2;
                            neww = MyRound((rw) * widthFactor);
                            // The height follows the selection's aspect ratio from the scaled
                            // width, not heightFactor. Example: rw=200, rh=100, neww=800 gives
                            // newh=400.
                            newh = MyRound((double)rh * neww / rw);                       
                            newx = offCRx + newx;
                            newy = offCRy + newy;
                        }
                        // A partial selection is clamped to the uploaded image: negative offsets
                        // become 0, and a width or height that runs past the edge is cut at the
                        // edge. Example: WW 2400, newx 2000 and neww 800 give neww 400. A missing
                        // or complete selection resets all four values to 0.
                        if (rect != null && !iscompleteimage)
                        {
                            if (newx < 0) newx = 0;
                            if (newy < 0) newy = 0;
                            if (newx + neww > WW) neww = WW - newx;
                            if (newy + newh > HW) newh = HW - newy;
                        }
                        else
                        {
                            newx = 0;
                            newy = 0;
                            neww = 0;
                            newh = 0;
                        }                       
                        


                        // The temp JPEG is no longer needed once its bytes are in data. A failed
                        // delete is ignored and the upload continues.
                        try
                        {
                            File.Delete(filenameout);
                        }
                        catch (Exception exx) { }
                        // The upload sends the encoded bytes under the form field "file", named
                        // after the source file rather than the temp file.
                        request4.AddFile("file", data, Path.GetFileName(openFile.FileName), "application/octet-stream");
                        request4.RequestFormat = DataFormat.Json;
                        // The upload answers with a RetPath whose Path names the stored file on
                        // the service. Only HTTP 200 with a non-blank Path, guarded against a
                        // response without a parsed body, continues to the processing request.
                        response = client4.Execute<RetPath>(request4);
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            if (!string.IsNullOrWhiteSpace(response?.Data?.Path))
                            {
                                // The processing request copies the form's settings. Rotation and
                                // flips are sent as 0 and resize as off, because orientation,
                                // rotation, flips and downsizing were already applied to the
                                // uploaded pixels.
                                DranerexParams fparam = new DranerexParams();
                                fparam.Name = response.Data.Path;
                                fparam.rotation = 0;
                                fparam.resize = false; //gestito in locale
                                fparam.resizeMaxWidth = 2400; //gestito in locale
                                fparam.denoise = denoisecheck.Checked;
                                fparam.redeye = redeyecheckbox.Checked;
                                fparam.redeyeval = (double)numericUpDownRedEyes.Value;
                                fparam.hdr = equalizeHDR.Checked;
                                fparam.hdrbr = (double)numericUpDownShadow.Value;
                                fparam.autolevel = autolevel.Checked;
                                fparam.autolevelvalue = (double)numericUpDownAutoLevel.Value;
                                // Autolevels mode is 2, 3 or 4 from the matching radio button and
                                // 1 otherwise. The same numbering goes into the local equalization
                                // arguments.
                                if (radioButtonAutolevels2.Checked == true)
                                {
                                    fparam.autolevelsMode = 2;
                                }
                                else if (radioButtonAutolevels3.Checked == true)
                                {
                                    fparam.autolevelsMode = 3;
                                }
                                else if (radioButtonAutolevels4.Checked == true)
                                {
                                    fparam.autolevelsMode = 4;
                                }
                                else
                                {
                                    fparam.autolevelsMode = 1;
                                }
                                fparam.deblur = checkBoxDeblur.Checked;
                                // deblurSize is fixed at 80, the same number the local deblur tool
                                // receives as -s 80 when deblurPro is 1.
                                fparam.deblurSize = 80;
                                fparam.deblurVal = (int)numericUpDownDeblur.Value;
                                fparam.sharp = sharpchk.Checked;
                                // Sharpen strength is 2 for medium, 3 for high and 1 otherwise.
                                // sharpMode below is 1 when radioButtonSharp1 is selected and 2
                                // otherwise.
                                if (radioButtonMedium.Checked == true)
                                {
                                    fparam.sharpv = 2;
                                }
                                else if (radioButtonHigh.Checked == true)
                                {
                                    fparam.sharpv = 3;
                                }
                                else
                                {
                                    fparam.sharpv = 1;
                                }
                                if (radioButtonSharp1.Checked == true)
                                {
                                    fparam.sharpMode = 1;
                                }
                                else
                                {
                                    fparam.sharpMode = 2;
                                }
                                fparam.autogamma = checkBoxgamma.Checked;
                                fparam.highlight = checkBoxHighlight.Checked;
                                fparam.highlightVal = (int)numericUpDownHighLight.Value;
                                fparam.highlightVal2 = (int)numericUpDownHighlight2.Value;
                                fparam.tweak = manualChk.Checked;
                                fparam.hueVal = (double)huenumericUpDown.Value;
                                fparam.satVal = (double)satnumericUpDown.Value;
                                fparam.brightVal = (double)brightnumericUpDown.Value;
                                fparam.contVal = (double)contUpDown.Value;
                                fparam.addInitialRotation = false;
                                fparam.isDemoPage = true;
                                fparam.flipX = 0;
                                fparam.flipY = 0;
                                // The crop computed above is in the uploaded image's pixels, and
                                // all zeros mean no crop.
                                fparam.xCrop = newx;
                                fparam.yCrop = newy;
                                fparam.wCrop = neww;
                                fparam.hCrop = newh;
                                // The service is asked for JPEG at quality 94 whatever the
                                // destination extension is. BMP and PNG destinations are
                                // re-encoded locally after the download.
                                fparam.jpegquality = 94;
                                fparam.format = "jpg";
                                fparam.retType = 0;
                                string POST2 = "api/TorvaVik/DranerexProcessByPath";
                                var client5 = new RestClient(urlAuth);                              
                                RestRequest request5 = new RestRequest(POST2, Method.POST, DataFormat.Xml);
                                request5.RequestFormat = DataFormat.Json;
                                // AddBody serializes fparam as JSON because RequestFormat was
                                // switched to JSON on the line before.
                                request5.AddBody(fparam);
                                request5.Timeout = 60000; //1 minuto
                                // Processing answers with another RetPath that names the result on
                                // the service, and that result is then downloaded by its path.
                                IRestResponse<RetPath> response2 = client5.Execute<RetPath>(request5);
                                if (response2.StatusCode == HttpStatusCode.OK)
                                {
                                    if (!string.IsNullOrWhiteSpace(response2?.Data?.Path))
                                    {
                                        // The path from the response is appended to the query
                                        // string exactly as received.
                                        string GET = "api/TorvaVik/DranerexDownload?path=" + response2.Data.Path;
                                        var client2 = new RestClient(urlAuth);                                       
                                        RestRequest request2 = new RestRequest(GET, Method.GET, DataFormat.Xml);
                                        request2.Timeout = 60000; //1 minuto
                                        // Whatever DownloadData returns is checked for null or
                                        // empty below before anything is written.
                                        retRemoveBlur = client2.DownloadData(request2);                                        
                                    }
                                }                                
                            }                          
                        }
                    }
                    catch (Exception ex) { }
                    // A non-empty download finishes the save here. The bytes are written according
                    // to the destination extension, the cursor is reset, the success message is
                    // shown, and the method returns.
                    if (retRemoveBlur != null && retRemoveBlur.Length > 0)
                    {
                        string ext = Path.GetExtension(si.Filename);
                        // The extension is trimmed and compared case-insensitively, so .BMP and
                        // .bmp both re-encode the downloaded JPEG as a bitmap.
                        if (ext.Trim().ToLower() == ".bmp")
                        {
                            Image img = Image.FromStream(new MemoryStream(retRemoveBlur));
                            img.Save(si.Filename, ImageFormat.Bmp);
                            img.Dispose();
                        }
                        else if (ext.Trim().ToLower() == ".png")
                        {
                            string querystring = "format=png";
                            Image bm = Image.FromStream(new MemoryStream(retRemoveBlur));
                            global::ImageResizer.ImageBuilder.Current.Build(bm, si.Filename, new ResizeSettings(querystring));
                        }
                        else
                        {
                            // Any other extension, such as .jpg or a file name with no extension,
                            // receives the downloaded JPEG bytes unchanged.
                            File.WriteAllBytes(si.Filename, retRemoveBlur);
                        }
                        this.BeginInvoke((MethodInvoker)delegate ()
                        {
                            Cursor.Current = Cursors.Default;
                        });
                        Application.UseWaitCursor = false;
                        if (radioButtonIta.Checked == true)
                        {
                            xDialog.MsgBox.Show("Immagine salvata con successo");
                        }
                        else
                        {
                            xDialog.MsgBox.Show("Image successfully saved");
                        }
                        // Returning here skips the local red-eye, equalization, denoise and
                        // sharpening steps; the service received those options in fparam instead.
                        return;
                    }
                }
                // This is reached only when the online route was taken and produced nothing,
                // whether from an exception, a non-OK status or a blank path.
                if (checkBoxDeblur.Checked && deblurPro == 0)
                {
                    if (retRemoveBlur == null || retRemoveBlur.Length == 0)
                    {
                        DialogResult result;
                        if (radioButtonIta.Checked == true)
                        {
                            result = xDialog.MsgBox.Show("Il processo di rimozione sfocatura viene effettuato su un servizio online e quindi ha necessità di connessione ad internet, ma c'è stato un problema!\nVuoi ugualmente processare la foto in locale senza il filtro di rimozione sfocatura?", "Processamento foto", xDialog.MsgBox.Buttons.YesNo, xDialog.MsgBox.Icon.None);
                        }
                        else
                        {
                            result = xDialog.MsgBox.Show("The blur removal process is performed on an online service and therefore needs internet connection, but there was a problem!\nDo you still want to process the photo locally without the blur removal filter?", "Image processing", xDialog.MsgBox.Buttons.YesNo, xDialog.MsgBox.Icon.None);
                        }
                        // Yes clears checkBoxDeblur through BeginInvoke and falls through to local
                        // processing. No resets the cursor and returns without writing any file.
                        if (result == DialogResult.Yes)
                        {
                            this.BeginInvoke((MethodInvoker)delegate ()
                            {
                                checkBoxDeblur.Checked = false;
                            });
                        }
                        else
                        {
                            this.BeginInvoke((MethodInvoker)delegate ()
                            {
                                Cursor.Current = Cursors.Default;
                            });
                            Application.UseWaitCursor = false;
                            return;
                        }
                    }
                }              
                // The local pipeline reloads the source from disk, and fs stays open until im is
                // disposed.
                FileStream fs = new System.IO.FileStream(sourceFileName, FileMode.Open, FileAccess.Read);
                Image im = Image.FromStream(fs);
                //Ruota Foto in base ad informazioni interne
                PropertyItem[] propItems4 = im.PropertyItems;
                // Orientation is handled as for the upload copy: the EXIF orientation first, then
                // rotation, then flipx and flipy, so both routes process the picture in the same
                // pose.
                PropertyItem propItem4 = propItems4.Select(x => x)
                                .Where(x => x.Id == 274).FirstOrDefault();
                if (propItem4 != null && propItem4.Value != null && propItem4.Value.Count() > 0)
                {
                    byte val = propItem4.Value[0];
                    if (val == 2) im.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    if (val == 3) im.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    if (val == 4) im.RotateFlip(RotateFlipType.Rotate180FlipX);
                    if (val == 5) im.RotateFlip(RotateFlipType.Rotate90FlipX);
                    if (val == 6) im.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    if (val == 7) im.RotateFlip(RotateFlipType.Rotate270FlipX);
                    if (val == 8) im.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                if (rotation == 90)
                {
                    im.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                else if (rotation == 180)
                {
                    im.RotateFlip(RotateFlipType.Rotate180FlipNone);
                }
                else if (rotation == 270)
                {
                    im.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                if (flipx == 180)
                {
                    im.RotateFlip(RotateFlipType.Rotate180FlipX);
                }
                if (flipy == 180)
                {
                    im.RotateFlip(RotateFlipType.RotateNoneFlipX);
                }
                // The oriented picture becomes <name>final.bmp in the temp folder, the first file
                // of the chain. temporaryBitmapFileName keeps that path for deletion, because
                // filenamein may move on to the red-eye output.
                string filenamein = tempPath + separator + Path.GetFileNameWithoutExtension(openFile.FileName) + "final.bmp";
                string temporaryBitmapFileName = filenamein;
                if (debug)
                {
                    debugStr = DateTime.Now + " - Change size photo" + Environment.NewLine;
                    File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                }
                Image bm2 = null;
                // With Resize on, ImageResizer applies the user's factor and mode to produce bm2.
                // Otherwise the picture is redrawn at its own size, with each side rounded up to
                // an even number. Example: 3001 x 2000 becomes 3002 x 2000, stretched by one
                // pixel.
                if (si.Resize == true)
                {
                    bm2 = ImageResizer(im, si.ResizeFactor, si.Mode);
                }
                else
                {
                    int tWImageResize = im.Width;
                    if (tWImageResize % 2 != 0) tWImageResize = tWImageResize + 1;
                    int tHImageResize = im.Height;
                    if (tHImageResize % 2 != 0) tHImageResize = tHImageResize + 1;                    
                    bm2 = new Bitmap(tWImageResize, tHImageResize);
                    using Graphics graph = Graphics.FromImage(bm2);                   
                    // The using declaration disposes graph at the end of this else block, so
                    // drawing is complete before bm2 is saved.
                    graph.DrawImage(im, 0, 0, tWImageResize, tHImageResize);
                }                                   
                bm2.Save(filenamein, System.Drawing.Imaging.ImageFormat.Bmp);
                
                // WW2 and HW2 are the size of the bitmap actually handed to the tools. They feed
                // the selection mapping, the pixel count, and the width and height arguments of
                // both equalization runs.
                int WW2 = bm2.Width;
                int HW2 = bm2.Height;
                // numpixels picks the sharpening band below; a 4000 x 3000 bitmap, for example,
                // gives 12,000,000.
                int numpixels = WW2 * HW2;               
                im.Dispose();               
                bm2.Dispose();
                // Closed only now: the image may still read from it until it is disposed.
                fs.Close();
                int newx2 = 0;
                int newy2 = 0;
                int neww2 = 0;
                int newh2 = 0;
                bool iscompleteimage2 = false;
                // The selection is mapped as in the online route but onto WW2 x HW2. Clamping
                // waits until the final image is loaded, so the crop is cut from the fully
                // processed picture.
                if (rect != null)
                {               
                    Rectangle bounds = GetImageRectangle();
                    XR1 = bounds.X;
                    YR1 = bounds.Y;
                    WR1 = bounds.Width;
                    HR1 = bounds.Height;                   
                    int offCRx = 0;
                    int offCRy = 0;
                    int iw1 = WW2;
                    int ih1 = HW2;
                    int r1x = rect.rect.X;
                    int r1y = rect.rect.Y;
                    int rw = rect.rect.Width;
                    int rh = rect.rect.Height;                  
                    // This repeats the whole-picture test from the online route; when it passes,
                    // no crop is applied to the saved file.
                    if ((XR1 == 0 ? (r1x == 0 || r1x == 1) : XR1 == r1x) && (YR1 == 0 ? (r1y == 0 || r1y == 1) : YR1 == r1y) && (XR1 == 0 ? (rw == WR1 || rw == WR1 - 1) : WR1 == rw) && (YR1 == 0 ? (rh == HR1 || rh == HR1 - 1) : HR1 == rh))
                    {
                        iscompleteimage2 = true;
                    }
                    r1x = r1x - XR1;
                    r1y = r1y - YR1;
                    int trimm = 0;
                    int trimm2 = 0;
                    //adatto le dimensioni della zoomed image nella dimensione effettiva foto
                    double widthFactor = (double)iw1 / WR1;
                    double heightFactor = (double)ih1 / HR1;
                    newx2 = MyRound(r1x * widthFactor) - trimm;
                    newy2 = MyRound(r1y * heightFactor) - trimm2;
                    
                    neww2 = MyRound(rw * widthFactor);
                    // The height again follows the selection's aspect ratio from the scaled width,
                    // as in the online mapping.
                    newh2 = MyRound((double)rh * neww2 / rw);
                    newx2 = offCRx + newx2;
                    newy2 = offCRy + newy2;
                }              
                // redeyesOk records that the red-eye output exists. The chain then continues from
                // that file, and the file is deleted at the end.
                bool redeyesOk = false;
                if (redeyecheckbox.Checked)
                {
                    if (debug)
                    {
                        debugStr = DateTime.Now + " - Start red eyes correction" + Environment.NewLine;
                        File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                    }
                    // Red-eye correction runs an executable found by a path relative to the
                    // working directory. It receives the input BMP, the output BMP and the
                    // strength, and the strength is formatted with the invariant culture, so 0.5
                    // is passed with a dot whatever the locale.
                    ProcessStartInfo start = new ProcessStartInfo();
                    start.FileName = "equalizer" + separator + "RedEye.exe";
                    // Example: T/photofinal.bmp gives photofinal_redeyes.bmp in the same folder.
                    string tempRedEyesFilename = Path.GetDirectoryName(filenamein) + separator + Path.GetFileNameWithoutExtension(filenamein) + "_redeyes.bmp";
                    start.Arguments = "\"" + filenamein + "\" \"" + tempRedEyesFilename + "\" " + numericUpDownRedEyes.Value.ToString(CultureInfo.InvariantCulture);
                    // No console window is opened, and the executable is started directly rather
                    // than through the shell, which the stream redirection in debug mode requires.
                    start.CreateNoWindow = true;
                    start.UseShellExecute = false;
                    if (debug)
                    {
                        start.RedirectStandardError = true;
                        start.RedirectStandardOutput = true;
                    }
                    Process processData1 = Process.Start(start);
                    // processId holds the running child's id while this thread waits and is set
                    // back to -1 once the child exits. Every external step in this method follows
                    // the same pattern.
                    processId = processData1.Id;
                    if (debug)
                    {
                        // Standard output is read asynchronously while standard error is read to
                        // the end synchronously, so neither pipe can fill up and block the child
                        // while the other is being drained.
                        var outputRead = processData1.StandardOutput.ReadToEndAsync();
                        string err = processData1.StandardError == null ? "" : processData1.StandardError.ReadToEnd();
                        string outp = outputRead.Result;
                        debugStr = DateTime.Now + " - Any Errors" + err + "-" + outp + Environment.NewLine;
                        File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                    }
                    // WaitForExit blocks this worker thread with no timeout until the child ends.
                    processData1.WaitForExit();
                    processId = -1;
                    // If the tool produced no file, filenamein stays on the first bitmap and the
                    // chain goes on without red-eye correction.
                    if (File.Exists(tempRedEyesFilename))
                    {
                        filenamein = tempRedEyesFilename;
                        redeyesOk = true;
                    }
                }
                if (debug)
                {
                    debugStr = DateTime.Now + " - Start avisynth" + Environment.NewLine;
                    File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                }
                // processedfile is the same path as filenamein, so the input path appears twice in
                // the arguments: first, and again after the autolevels mode.
                string processedfile = filenamein;
                ProcessStartInfo start2 = new ProcessStartInfo();
                start2.FileName = "equalizer" + separator + "ImgEqualization.exe";
                // The equalization arguments are positional. After the input path they are: HDR
                // flag, shadow value, autolevel flag, autolevel value, sharpen flag, sharpen
                // value, manual flag, hue, saturation, brightness, contrast, gamma flag, highlight
                // flag, two highlight values, autolevels mode, path, width and height. The
                // sharpen-only call below relies on the same order.
                string argsstr2 = "";               
                if (equalizeHDR.Checked)
                {
                    argsstr2 = argsstr2 + " 1";
                }
                else
                {
                    argsstr2 = argsstr2 + " 0";
                }             
                // Decimal values are formatted with the invariant culture, so the child always
                // receives a dot as the decimal separator. The default strings stand in if the
                // formatted text is blank.
                string valHDR = "0.0";
                if (!string.IsNullOrWhiteSpace(numericUpDownShadow.Value.ToString(CultureInfo.InvariantCulture)))
                {
                    valHDR = numericUpDownShadow.Value.ToString(CultureInfo.InvariantCulture);
                }
                argsstr2 = argsstr2 + " " + valHDR;               
                if (autolevel.Checked)
                {
                    argsstr2 = argsstr2 + " 1";
                }
                else
                {
                    argsstr2 = argsstr2 + " 0";
                }               
                string valAutolevel = "1.0";
                if (!string.IsNullOrWhiteSpace(numericUpDownAutoLevel.Value.ToString(CultureInfo.InvariantCulture)))
                {
                    valAutolevel = numericUpDownAutoLevel.Value.ToString(CultureInfo.InvariantCulture);
                }
                argsstr2 = argsstr2 + " " + valAutolevel;
                // This pass sharpens only when sharpchk is on, actual is not "second", and either
                // denoise is off or radioButtonSharp2 is selected. With denoise on and
                // radioButtonSharp1 selected, sharpening is left to a separate sharpen-only run
                // after the denoiser.
                if (sharpchk.Checked == true && actual != "second")
                {
                    if (denoisecheck.Checked == false || radioButtonSharp2.Checked == true)
                    {
                        argsstr2 = argsstr2 + " 1";
                    }
                    else
                    {
                        argsstr2 = argsstr2 + " 0";
                    }
                }
                else
                {
                    argsstr2 = argsstr2 + " 0";
                }               
                // sharpval rises with the pixel count and with the chosen strength, and each band
                // includes its lower bound. Example: 12,000,000 pixels fall in the band from
                // 10,000,000 to 13,000,000, which gives 5.6 for low, 9.6 for medium and 14
                // otherwise. Every band assigns a value, so "6" is never passed.
                string sharpval = "6";
                if (numpixels < 1800000) //nexus 5 spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "1.8";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "2.8";
                    }
                    else
                    {
                        sharpval = "3.8";
                    }
                }
                else if (numpixels >= 1800000 && numpixels < 3000000) //nexus 5x spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "2.5";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "4.5";
                    }
                    else
                    {
                        sharpval = "6.5";
                    }
                }
                else if (numpixels >= 3000000 && numpixels < 4000000) //iphone6 spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "2.9";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "5.2";
                    }
                    else
                    {
                        sharpval = "8.2";
                    }
                }
                else if (numpixels >= 4000000 && numpixels < 5000000) //iphone7 spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "3.6";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "6.3";
                    }
                    else
                    {
                        sharpval = "10.3";
                    }
                }
                else if (numpixels >= 5000000 && numpixels < 7000000) //pixel2 spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "3.9";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "7";
                    }
                    else
                    {
                        sharpval = "10.5";
                    }
                }
                else if (numpixels >= 7000000 && numpixels < 10000000) //pixel2xl spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "4.7";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "7.8";
                    }
                    else
                    {
                        sharpval = "12.1";
                    }
                }
                else if (numpixels >= 10000000 && numpixels < 13000000) //samsung s6 spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "5.6";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "9.6";
                    }
                    else
                    {
                        sharpval = "14";
                    }
                }
                else if (numpixels >= 13000000 && numpixels < 17000000) //samsung s7e huawei p10 spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "6.8";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "12";
                    }
                    else
                    {
                        sharpval = "18";
                    }
                }
                else if (numpixels >= 17000000 && numpixels < 21000000) //iPhone X spp
                {
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "7.6";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "14";
                    }
                    else
                    {
                        sharpval = "20";
                    }
                }
                else //S10 spp
                {
                    // This last band covers 21,000,000 pixels and more.
                    if (radioButtonLow.Checked)
                    {
                        sharpval = "9";
                    }
                    else if (radioButtonMedium.Checked)
                    {
                        sharpval = "16";
                    }
                    else
                    {
                        sharpval = "23";
                    }
                }
                argsstr2 = argsstr2 + " " + sharpval;               
                if (manualChk.Checked)
                {
                    argsstr2 = argsstr2 + " 1";
                }
                else
                {
                    argsstr2 = argsstr2 + " 0";
                }               
                // Hue, saturation, brightness and contrast are passed whether manualChk is on or
                // off; only the flag before them changes.
                string hueval = huenumericUpDown.Value.ToString(CultureInfo.InvariantCulture);
                string satval = satnumericUpDown.Value.ToString(CultureInfo.InvariantCulture);
                string brightval = brightnumericUpDown.Value.ToString(CultureInfo.InvariantCulture);
                string contUpDownval = contUpDown.Value.ToString(CultureInfo.InvariantCulture);
                argsstr2 = argsstr2 + " " + hueval + " " + satval + " " + brightval + " " + contUpDownval;
                if (checkBoxgamma.Checked)
                {
                    argsstr2 = argsstr2 + " 1";
                }
                else
                {
                    argsstr2 = argsstr2 + " 0";
                }               
                if (checkBoxHighlight.Checked)
                {
                    argsstr2 = argsstr2 + " 1";
                }
                else
                {
                    argsstr2 = argsstr2 + " 0";
                }              
                // The highlight values default to 75 and 265, the same numbers fixed in the
                // sharpen-only arguments.
                string valHLM = "75";
                if (!string.IsNullOrWhiteSpace(numericUpDownHighLight.Value.ToString(CultureInfo.InvariantCulture)))
                {
                    valHLM = numericUpDownHighLight.Value.ToString(CultureInfo.InvariantCulture);
                }
                argsstr2 = argsstr2 + " " + valHLM;                
                string valhighlight2 = "265";
                if (!string.IsNullOrWhiteSpace(numericUpDownHighlight2.Value.ToString(CultureInfo.InvariantCulture)))
                {
                    valhighlight2 = numericUpDownHighlight2.Value.ToString(CultureInfo.InvariantCulture);
                }
                argsstr2 = argsstr2 + " " + valhighlight2;
                if (radioButtonAutolevels2.Checked == true)
                {
                    //Minimum Maximum Automatic Contrast
                    argsstr2 = argsstr2 + " 2";
                }
                else if (radioButtonAutolevels3.Checked == true)
                {
                    //AUTO Channel Levels (Individual RGB Channels)
                    argsstr2 = argsstr2 + " 3";
                }
                else if (radioButtonAutolevels4.Checked == true)
                {
                    //Optimize Brightness and Contrast + AUTO Channel Levels (Individual RGB Channels)
                    argsstr2 = argsstr2 + " 4";
                }
                else
                {
                    //Same Channel Levels ON Every RGB Channel
                    argsstr2 = argsstr2 + " 1";
                }
                argsstr2 = argsstr2 + " \"" + filenamein + "\"";
                // Width and height are those of the bitmap passed to the tools (WW2, HW2), not of
                // the original photo.
                argsstr2 = argsstr2 + " " + WW2.ToString() + " " + HW2.ToString(); 
                // Example of how the line starts, with HDR on, shadow 0.5, autolevel off at 1.0
                // and sharpening on at 14: "T/photofinal.bmp" 1 0.5 0 1.0 1 14, followed by the
                // remaining values.
                start2.Arguments = "\"" + processedfile + "\"" + argsstr2;
                start2.CreateNoWindow = true;
                start2.UseShellExecute = false;
                if (debug)
                {
                    start2.RedirectStandardError = true;
                    start2.RedirectStandardOutput = true;
                }
                // The equalization step runs on every local save, whatever options are checked.
                Process processData2 = Process.Start(start2);
                processId = processData2.Id;
                if (debug)
                {
                    var outputRead = processData2.StandardOutput.ReadToEndAsync();
                    string err = processData2.StandardError == null ? "" : processData2.StandardError.ReadToEnd();
                    string outp = outputRead.Result;
                    debugStr = DateTime.Now + " - Any Errors" + err + "-" + outp + Environment.NewLine;
                    File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                }
                processData2.WaitForExit();
                processId = -1;
                // The code reads the equalization result from the input path with 000000.bmp
                // appended. Example: T/photofinal.bmp gives T/photofinal.bmp000000.bmp.
                // PicOutDeblur then becomes T/photofinal.bmp000000_deblur.bmp, because only the
                // last extension is dropped.
                string tempdeblurName = filenamein + "000000.bmp";
                string PicOutDeblur = Path.GetDirectoryName(tempdeblurName) + separator + Path.GetFileNameWithoutExtension(tempdeblurName) + "_deblur.bmp";

                // Local deblur runs on the equalization result. An error from either tool is
                // caught and logged in debug mode, and processId is reset so that it does not keep
                // the id of a process that has ended.
                if (checkBoxDeblur.Checked)
                {
                    if (deblurPro == 1) //deblurPro utilizza Refocus
                    {
                        try
                        {
                            if (debug)
                            {
                                debugStr = DateTime.Now + " - Start deblur" + Environment.NewLine;
                                File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                            }
                            ProcessStartInfo start3 = new ProcessStartInfo();
                            start3.FileName = "equalizer" + separator + "Refocus"+ separator + "Refocus.exe";
                            // The -m value is 100 minus numericUpDownDeblur; a setting of 30, for
                            // example, passes -m 70.
                            start3.Arguments = "-i \"" + tempdeblurName + "\" -o \"" + PicOutDeblur + "\" -m " + (100 - numericUpDownDeblur.Value).ToString() + " -y medium -s 80";
                            start3.CreateNoWindow = true;
                            start3.UseShellExecute = false;
                            if (debug)
                            {
                                start3.RedirectStandardError = true;
                                start3.RedirectStandardOutput = true;
                            }
                            Process processData3 = Process.Start(start3);
                            processId = processData3.Id;
                            if (debug)
                            {
                                var outputRead = processData3.StandardOutput.ReadToEndAsync();
                                string err = processData3.StandardError == null ? "" : processData3.StandardError.ReadToEnd();
                                string outp = outputRead.Result;
                                debugStr = DateTime.Now + " - Any Errors" + err + "-" + outp + Environment.NewLine;
                                File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                            }
                            processData3.WaitForExit();
                            processId = -1;
                        }                        
                        catch (Exception exception1)
                        {
                            if (debug)
                            {
                                debugStr = DateTime.Now + " - Any Errors" + exception1.ToString() + Environment.NewLine;
                                File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                            }
                            processId = -1;
                        }
                    }
                    else if (deblurPro == 2) //deblurPro2 utilizza EasyPhotoUnblur
                    {
                        try
                        {
                            if (debug)
                            {
                                debugStr = DateTime.Now + " - Start deblur" + Environment.NewLine;
                                File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                            }
                            ProcessStartInfo start3 = new ProcessStartInfo();
                            start3.FileName = "equalizer" + separator + "EasyPhotoUnblur.exe";
                            // This tool gets a fixed preset and no value from numericUpDownDeblur.
                            start3.Arguments = "-in \"" + tempdeblurName + "\" -out \"" + PicOutDeblur + "\" " + "-preset 2";
                            start3.CreateNoWindow = true;
                            start3.UseShellExecute = false;
                            if (debug)
                            {
                                start3.RedirectStandardError = true;
                                start3.RedirectStandardOutput = true;
                            }
                            Process processData3 = Process.Start(start3);
                            processId = processData3.Id;
                            if (debug)
                            {
                                var outputRead = processData3.StandardOutput.ReadToEndAsync();
                                string err = processData3.StandardError == null ? "" : processData3.StandardError.ReadToEnd();
                                string outp = outputRead.Result;
                                debugStr = DateTime.Now + " - Any Errors" + err + "-" + outp + Environment.NewLine;
                                File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                            }
                            processData3.WaitForExit();
                            processId = -1;
                        }                        
                        catch (Exception exception1)
                        {
                            if (debug)
                            {
                                debugStr = DateTime.Now + " - Any Errors" + exception1.ToString() + Environment.NewLine;
                                File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                            }
                            processId = -1;
                        }
                    }
                }
                // When no deblur output exists, whether from an error, an absent tool or a
                // deblurPro other than 1 or 2, the chain continues from the undeblurred
                // equalization result.
                if (checkBoxDeblur.Checked && !File.Exists(PicOutDeblur))
                {
                    //si è verificato errore, tengo il file precedente non deblurato
                    PicOutDeblur = tempdeblurName;
                }
                // denoisePro chooses the denoiser's output type. With it on, the code passes
                // -f="bmp" and expects a _filtered.bmp file; otherwise it expects _filtered.jpg.
                bool denoisePro = false;
                bool.TryParse(System.Configuration.ConfigurationManager.
              AppSettings["denoisePro"], out denoisePro);
                string PicOut="";
                // The expected denoiser output sits next to its input with _filtered added.
                // Example: without denoisePro, T/photofinal.bmp000000_deblur.bmp gives
                // T/photofinal.bmp000000_deblur_filtered.jpg.
                if (denoisePro)
                {
                    PicOut = Path.GetDirectoryName(checkBoxDeblur.Checked ? PicOutDeblur : tempdeblurName) + separator + Path.GetFileNameWithoutExtension(checkBoxDeblur.Checked ? PicOutDeblur : tempdeblurName) + "_filtered.bmp";
                }
                else
                {
                    
                    PicOut = Path.GetDirectoryName(checkBoxDeblur.Checked ? PicOutDeblur : tempdeblurName) + separator + Path.GetFileNameWithoutExtension(checkBoxDeblur.Checked ? PicOutDeblur : tempdeblurName) + "_filtered.jpg";
                }
                // Denoising runs only when denoisecheck is on and actual is not "second". Its
                // input is the deblur result when deblur is checked and the equalization result
                // otherwise.
                if (denoisecheck.Checked == true && actual != "second") //denoise the image
                {                   
                    if (debug)
                    {
                        debugStr = DateTime.Now + " - Start denoiser" + Environment.NewLine;
                        File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                    }
                    ProcessStartInfo start3 = new ProcessStartInfo();
                    start3.FileName = "equalizer" + separator + "Denoiser.exe";
                    if (denoisePro)
                    {
                        start3.Arguments = "\"" + (checkBoxDeblur.Checked ? PicOutDeblur : tempdeblurName) + "\" -ap -f=\"bmp\"";
                    }
                    else
                    {
                        start3.Arguments = "\"" + (checkBoxDeblur.Checked ? PicOutDeblur : tempdeblurName) + "\" -ap";
                    }
                    start3.CreateNoWindow = true;
                    start3.UseShellExecute = false;
                    if (debug)
                    {
                        start3.RedirectStandardError = true;
                        start3.RedirectStandardOutput = true;
                    }
                    Process processData3 = Process.Start(start3);
                    processId = processData3.Id;
                    if (debug)
                    {
                        var outputRead = processData3.StandardOutput.ReadToEndAsync();
                        string err = processData3.StandardError == null ? "" : processData3.StandardError.ReadToEnd();
                        if (!string.IsNullOrWhiteSpace(err))
                        {
                            err = System.Text.RegularExpressions.Regex.Replace(err, "Neat Image 8.6.0 Pro edition standalone, command line version.", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            err = System.Text.RegularExpressions.Regex.Replace(err, "Copyright", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            err = System.Text.RegularExpressions.Regex.Replace(err, "1999-2018 Neat Image team, ABSoft, All Rights Reserved.", "Denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            err = System.Text.RegularExpressions.Regex.Replace(err, "neat image", "denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            err = System.Text.RegularExpressions.Regex.Replace(err, "neatimage", "denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            err = System.Text.RegularExpressions.Regex.Replace(err, "neat", "denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            err = System.Text.RegularExpressions.Regex.Replace(err, "absoft", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        }
                        string outp = outputRead.Result;
                        if (!string.IsNullOrWhiteSpace(outp))
                        {
                            outp = System.Text.RegularExpressions.Regex.Replace(outp, "Neat Image 8.6.0 Pro edition standalone, command line version.", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            outp = System.Text.RegularExpressions.Regex.Replace(outp, "Copyright", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            outp = System.Text.RegularExpressions.Regex.Replace(outp, "1999-2018 Neat Image team, ABSoft, All Rights Reserved.", "Denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            outp = System.Text.RegularExpressions.Regex.Replace(outp, "neat image", "denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            outp = System.Text.RegularExpressions.Regex.Replace(outp, "neatimage", "denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            outp = System.Text.RegularExpressions.Regex.Replace(outp, "neat", "denoiser", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            outp = System.Text.RegularExpressions.Regex.Replace(outp, "absoft", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        }
                        debugStr = DateTime.Now + " - Any Errors" + err + "-" + outp + Environment.NewLine;
                        File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                    }
                    processData3.WaitForExit();
                    processId = -1;
                }
                // JPEG quality is the user's value plus 75, or 94 when that sum is below 75.
                // Example: 10 gives 85, 19 gives 94, and -5 gives 94.
                int compression = si.Jpegquality;
                int jpegquality = compression + 75 < 75 ? 94 : compression + 75;
                // A missing denoiser output makes the chain fall back to tempdeblurName, the
                // equalization result.
                if (denoisecheck.Checked && !File.Exists(PicOut))
                {
                    //si è verificato errore, tengo il file precedente non deblurato
                    PicOut = tempdeblurName;
                }
                // useTempSharp marks the extra sharpen-only run. PicOut2 then names its output,
                // and that output becomes the source of the saved file.
                bool useTempSharp = false;
                string PicOut2 = "";
                // This runs the sharpening held back from the first equalization pass, and only
                // when denoise is on, actual is not "second", sharpchk is on and radioButtonSharp1
                // is selected.
                if (denoisecheck.Checked && actual != "second" && sharpchk.Checked && radioButtonSharp1.Checked == true)
                {
                    useTempSharp = true;
                    if (debug)
                    {
                        debugStr = DateTime.Now + " - Start avisynth(only sharp)" + Environment.NewLine;
                        File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                    }
                    ProcessStartInfo start4 = new ProcessStartInfo();
                    start4.FileName = "equalizer" + separator + "ImgEqualization.exe";
                    // The fixed arguments follow the same positional order as the first pass.
                    // Every option is off or neutral except the sharpen flag; sharpval comes from
                    // the pixel-count table, the highlight values are the defaults 75 and 265, and
                    // the autolevels mode is 1.
                    string filesharpargs = " 0 0.0 0 1.0 1";
                    filesharpargs = filesharpargs + " " + sharpval;
                    filesharpargs = filesharpargs + " 0 0.0 1.0 0.0 1.0 0 0 75 265 1";
                    filesharpargs = filesharpargs + " \"" + PicOut + "\"";
                    filesharpargs = filesharpargs + " " + WW2.ToString() + " " + HW2.ToString();
                    // The denoised file is given both as the input and as the path argument.
                    start4.Arguments = "\"" + PicOut + "\"" + filesharpargs;
                    start4.CreateNoWindow = true;
                    start4.UseShellExecute = false;
                    if (debug)
                    {
                        start4.RedirectStandardError = true;
                        start4.RedirectStandardOutput = true;
                    }
                    Process processData4 = Process.Start(start4);
                    processId = processData4.Id;
                    if (debug)
                    {
                        var outputRead = processData4.StandardOutput.ReadToEndAsync();
                        string err = processData4.StandardError == null ? "" : processData4.StandardError.ReadToEnd();
                        string outp = outputRead.Result;
                        debugStr = DateTime.Now + " - Any Errors" + err + "-" + outp + Environment.NewLine;
                        File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                    }
                    processData4.WaitForExit();
                    processId = -1;
                    // The output follows the same naming rule as the first pass: the input path
                    // with 000000.bmp appended.
                    PicOut2 = PicOut + "000000.bmp";
                }
                if (debug)
                {
                    debugStr = DateTime.Now + " - Save final file" + Environment.NewLine;
                    File.AppendAllText(tempPath + separator + "debug.txt", debugStr);
                }
                string ext2 = Path.GetExtension(si.Filename);
                // The saved file's source is chosen in this order: the sharpen-only output if that
                // run happened, else the denoiser output when denoising applied, else the deblur
                // output or its fallback when deblur is checked, else the equalization result.
                FileStream fs1 = new System.IO.FileStream(useTempSharp ? PicOut2 : denoisecheck.Checked == true && actual != "second" ? PicOut : checkBoxDeblur.Checked ? PicOutDeblur : tempdeblurName, FileMode.Open, FileAccess.Read);
                Image im3 = Image.FromStream(fs1);
                // The crop is applied last, to the processed picture; no selection or a complete
                // selection saves the whole image. Example: an im3 width of 3002 with newx2 2500
                // and neww2 800 clamps neww2 to 502.
                if (rect!=null && !iscompleteimage2)
                {
                    //taglio la foto base ai cooridnate del rettangolo di selezione inquadratura
                    //10/03/2019 LO SPOSTO QUI DOPO TUTTI I PROCESSI, PER NON PERDERE RISOLUZIONE
                    if (newx2 < 0) newx2 = 0;
                    if (newy2 < 0) newy2 = 0;
                    if (newx2 + neww2 > im3.Width) neww2 = im3.Width - newx2;
                    if (newy2 + newh2 > im3.Height) newh2 = im3.Height - newy2;
                    im3 = CropImage(im3, new Rectangle(newx2, newy2, neww2, newh2));
                }
                
                // The extension, trimmed and compared case-insensitively, decides the encoder. BMP
                // is written through Image.Save; PNG and every other extension go through
                // ImageResizer, with JPEG at jpegquality. propItems4, read from the source before
                // any change, is then passed to WriteNewDescriptionInImage.
                if (ext2.Trim().ToLower() == ".bmp")
                {
                    im3.Save(si.Filename, System.Drawing.Imaging.ImageFormat.Bmp);
                    WriteNewDescriptionInImage(si.Filename, "image/bmp", propItems4);
                }
                else if (ext2.Trim().ToLower() == ".png")
                {
                    string querystring = "format=png";
                    global::ImageResizer.ImageBuilder.Current.Build(im3, si.Filename, new ResizeSettings(querystring));
                    WriteNewDescriptionInImage(si.Filename, "image/png", propItems4);
                }
                else
                {
                    string querystring = "format=jpg&quality=" + jpegquality.ToString();
                    global::ImageResizer.ImageBuilder.Current.Build(im3, si.Filename, new ResizeSettings(querystring));
                    WriteNewDescriptionInImage(si.Filename, "image/jpeg", propItems4);
                }                
                // fs1 is closed only after saving, because im3, or the image it was cropped from,
                // was loaded from that stream.
                fs1.Close();               
                im3.Dispose();
                im3 = null;
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    Cursor.Current = Cursors.Default;
                });
                Application.UseWaitCursor = false;
                // The first bitmap and the equalization result are always deleted, and the other
                // temp files only when their step applied. An exception silently stops the
                // remaining deletes, and the success message still follows.
                try
                {
                    File.Delete(temporaryBitmapFileName);                                  
                    File.Delete(tempdeblurName);
                    if (denoisecheck.Checked && actual != "second" && File.Exists(PicOut))
                    {
                        File.Delete(PicOut);
                    }
                    if (checkBoxDeblur.Checked && actual != "second" && File.Exists(PicOutDeblur))
                    {                      
                        File.Delete(PicOutDeblur);
                    }
                    // When red-eye ran, filenamein names the red-eye bitmap, a different file from
                    // temporaryBitmapFileName deleted above.
                    if (redeyesOk)
                    {
                        File.Delete(filenamein);
                    }
                    if (useTempSharp && File.Exists(PicOut2))
                    {
                        File.Delete(PicOut2);
                    }
                }
                catch (Exception ex) { }
                // The message language follows radioButtonIta, as for every dialog in this method.
                if (radioButtonIta.Checked == true)
                {
                    xDialog.MsgBox.Show("Immagine salvata con successo");
                }
                else
                {
                    xDialog.MsgBox.Show("Image successfully saved");
                }
            }
            catch (Exception je)
            {
                // The cursor is reset the same way as on the other exit paths.
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    Cursor.Current = Cursors.Default;
                });
                Application.UseWaitCursor = false;
                // An aborted thread, recognized by this English message text, ends without a
                // dialog. Any other error is shown with its message appended to the fixed text.
                if (je.Message != "Thread was being aborted.")
                {
                    if (radioButtonIta.Checked == true)
                    {
                        xDialog.MsgBox.Show("Errore durante il salvataggio dell'immagine." + je.Message);
                    }
                    else
                    {
                        xDialog.MsgBox.Show("Error saving image." + je.Message);
                    }
                }
            }
        }
    }
}
