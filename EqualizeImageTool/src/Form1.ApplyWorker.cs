/*
 * Handles a group of events for a photo-filtering window: it opens a command prompt that shows
 * help for a command-line executable, shows help tooltips in Italian or English, resets the filter
 * controls to a preset, mirrors the displayed image, and runs and finishes the background filter
 * pass. The two mirror handlers change the shown image and the other filtered version in place,
 * toggle flipx or flipy, drop any crop and reload the image rectangle into XR1/YR1/WR1/HR1.
 * backgroundWorker2_DoWork disables the buttons, runs FirstApply and possibly SecondApply, then
 * shows filteredImage. backgroundWorker2_RunWorkerCompleted reports a cancel or error and enables
 * the buttons again. Every message's language follows radioButtonIta.
 */
namespace EqualizeImageTool
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using xDialog;

    public partial class Form1 : Form
    {
        private void Form1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void pictureBox5_Click_1(object sender, EventArgs e)
        {
            // Holds the bare command; it stays in use if building the full-path form below throws.
            string start = " TorvavikLine.exe ";
            try
            {
                // The command becomes cd "<dir>" & "<dir>\<exe>", so cmd changes to the
                // application folder first and then runs the executable by its full path. The
                // spaces at each end keep it apart from /K and from the flag appended later.
                start= " cd \"" + System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\" & \"" + System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\TorvavikLine.exe\" ";
            }catch (Exception)
            {
                ;
            }
            // /K keeps the console open after the command ends, so the help output stays on
            // screen. The flag is appended straight after the command, giving for example "/K cd
            // "..." & "...exe" -h-it" when Italian is selected.
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            if (this.radioButtonIta.Checked)
            {
                processStartInfo.Arguments = "/K" + start + "-h-it";
            }
            else
            {
                processStartInfo.Arguments = "/K" + start + "-h-en";
            }
            // The command goes through CMD.exe because the & that chains cd and the executable is
            // a cmd feature.
            processStartInfo.FileName = "CMD.exe";
            Process.Start(processStartInfo);
        }

        private void toolTipCmd_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Each tooltip Draw handler in this file passes its event to SetTooltip, so they all
            // share one drawing routine.
            this.SetTooltip(e);
        }

        /// <summary>
        /// Stops any running work: it calls Abort on each of backgroundWorker2 and
        /// backgroundWorker3 that is busy, then ends the external process stored in processId,
        /// where -1 means there is none.
        /// </summary>
        private void StopBtn_ClickButtonArea(object Sender, MouseEventArgs e)
        {
            if (backgroundWorker2 != null && backgroundWorker2.IsBusy)
            {
                backgroundWorker2.Abort();
            }
            if (backgroundWorker3 != null && backgroundWorker3.IsBusy)
            {
                backgroundWorker3.Abort();
            }
            if (processId != -1)
            {
                try
                {
                    // GetProcessById throws if no process with that id is running, for example one
                    // that has already exited. The empty catch lets the handler go on and reset
                    // processId.
                    Process.GetProcessById(processId).Kill();
                }
                catch (Exception)
                {
                }
                // processId is set back to -1 whether or not Kill worked, so a second click does
                // not try the same id again.
                processId = -1;
            }
        }

        private void ResetBtn_ClickButtonArea(object Sender, MouseEventArgs e)
        {
        }

        private void pictureBox6_Click(object sender, EventArgs e)
        {
            // Both branches show the same usage steps, in Italian or English, anchored to
            // pictureBox6.
            if (this.radioButtonIta.Checked)
            {
                toolTipHelp.Show("Scegli la foto da Apri File/Apri Url o trascinandola sulla finestra a destra, lascia i settaggi preimpostati, clicca su Applica e attendi che Torvavik lavori per te.\nSe non sei soddisfatto, gli interventi manuali più comuni sono:\n1)Aumenta o diminuisci la luminosità a tuo piacimento e riclicca su Applica\n(nel caso di foto scura è preferibile aumentare l'equalizzazione ombre e/o i livelli automatici piuttosto che la luminosità/contrasto; viceversa se è troppo chiara; o puoi provare i livelli automatici vers.2 o vers.3)\n2)Se la foto ti sembra troppo saturata (esempio troppo tendente al rosso) diminuisci la saturazione ad esempio da 0.98 a 0.9, o al contrario se si vuole la foto più vivida, aumenta ad esempio la saturazione da 0.98 a 1.1; infine riclicca Applica\n3)Puoi anche provare a cambiare automaticamente la gestione dei colori usando la correazione automatica della gamma (in alcuni casi funziona bene, in altri fallisce)\n4)E' possibile ridurre le aree con luce elevata, come flash, utilizzando questo filtro e alzando i valori nelle 2 caselle di testo(in alcuni casi potrebbe generare artefatti)\n5)E' possibile anche rimuovere la sfocatura nella foto usando il filtro relativo\nInfine clicca su Salva per salvare la tua foto\nSaranno create 2 versioni di foto filtrate: versione 1(default) e versione 2(ideale per alcune foto di natura).\nPuoi effettuare operazioni come rotazione, flip e crop; in quest'ultimo caso la foto sarà croppata all'area selezionata soltanto al salvataggio finale.\nNB: è consigliabile impostare la riduzione automatica occhi rossi solo se è effettivamente presente questo difetto\nSe usi il crop, è consigliabile disattivare il filtro aumenta dettagli se si ritaglia una piccola area\nPer istruzioni più dettagliate clicca sul tasto Istruzioni", this.pictureBox6);
            }
            else
            {
                toolTipHelp.Show("Choose the photo from Open File/Open Url button or drag it to the right window, leave the presets, click Apply and wait for Torvavik to work for you.\nIf you are not satisfied, the most common manual interventions are:\n1)Increase or decrease the brightness as you like and reclick to Apply\n(in case of dark photo, is suggested increase shadow equalizazion and/or autolevels, instead of brightness/contrast; vice versa if it is too bright; or you can try autolevels vers.2 or vers.3)\n2)If the photo seems too saturated (example too red) decrease saturation, for example from 0.98 to 0.9, or if you want a more vivid photo, increase saturation, for example from 0.98 to 1.1; then reclick to Apply\n3)You can try to change automatically color management, too, using Automatic gamma correction (in many cases it works good, is others it fails)\n4)It is possible to reduce areas with high light, such as flash, enabling this filter and increasing values on the two text box(in some cases it may generate artifacts)\n5)You can remove blur using deblur\nFinally, click Save to save your photo\nWill be create 2 versions of filtered photos: version 1(default) and version 2(ideal for some nature photos).\nYou can perform operations such as rotation, flip and crop; in this last case the photo will be cropped to the selected area only for the final saving.\nNB: It is advisable to set red eye reduction only if this defect is actually present\nIf you use crop, is recommended that you turn off the Enhance sharpness filter if you crop a small area\nFor more detailed instructions, click on the Instructions button", this.pictureBox6);
            }
        }

        /// <summary>
        /// CheckedChanged also fires when the button is unchecked, so the guard applies the preset
        /// only on selection. The preset picks autolevels option 1, the low, sharp2, shadow-low and
        /// light-low options, and medium deblur at 12 with denoise on. Every other checkbox is
        /// turned off, with neutral hue 0, saturation 1, brightness 0 and contrast 1.
        /// </summary>
        private void radioButtonEmpty_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonEmpty.Checked)
            {
                radioButtonAutolevels1.Checked = true;
                radioButtonLow.Checked = true;
                radioButtonSharp2.Checked = true;
                radioButtonShadowLow.Checked = true;
                radioButtonLightLow.Checked = true;
                equalizeHDR.Checked = false;
                redeyecheckbox.Checked = false;
                checkBoxDeblur.Checked = true;
                autolevel.Checked = false;
                manualChk.Checked = false;
                denoisecheck.Checked = true;
                sharpchk.Checked = false;
                checkBoxgamma.Checked = false;
                checkBoxHighlight.Checked = false;
                huenumericUpDown.Value = 0;
                satnumericUpDown.Value = 1m;
                brightnumericUpDown.Value = 0;
                contUpDown.Value = 1m;
                numericUpDownShadow.Value = 0.5m;
                numericUpDownAutoLevel.Value = 1;
                // panel13 is the only panel left enabled; panels 2, 12, 3, 4 and 11 are disabled
                // along with the checkbox changes above.
                panel2.Enabled = false;
                panel12.Enabled = false;
                panel3.Enabled = false;
                panel4.Enabled = false;
                panel11.Enabled = false;
                // The red-eye, highlight and deblur amounts are set too, even though their
                // checkboxes are off here, so these values stay in place if a filter is turned on
                // later.
                numericUpDownRedEyes.Value = 1.9m;
                numericUpDownHighLight.Value = 75;
                numericUpDownHighlight2.Value = 265;
                numericUpDownDeblur.Value = 12;
                radioButtonDeblurMedium.Checked = true;
                panel13.Enabled = true;
           }
        }

        private void toolTipEmpty_Draw(object sender, DrawToolTipEventArgs e)
        {
            this.SetTooltip(e);
        }


        private void pictureBoxMouse_Click(object sender, EventArgs e)
        {
            // Application.UseWaitCursor is cleared at the end of backgroundWorker2_DoWork; while
            // it is still set, a click does nothing.
            if (Application.UseWaitCursor)
            {
                return;
            }
                if (this.radioButtonIta.Checked)
                {
                    this.toolTipMouse.Show("Il risultato della foto salvata potrebbe essere migliore dell'anteprima mostrata. Tieni premuto il mouse destro o sinistro sulla foto per vedere la foto originale e lascialo per quella filtrata.\nSe usi il crop (indistintamente sull'immagine originale o già processata), la foto sarà ritagliata soltanto in fase di salvataggio (è consigliabile disattivare il filtro aumenta dettagli se si ritaglia una piccola area).\nIn quest'ultimo caso, la funzionalità di visione della foto originale attraverso la pressione del mouse destro o sinistro sarà attiva soltanto al di fuori dell'area del rettangolo;\nla pressione del mouse destro all'interno dell'area croppata evidenzierà la stessa, mentre la pressione del mouse sinistro all'interno serve per spostare il rettangolo stesso.", this.pictureBoxMouse);
                }
                else
                {
                    this.toolTipMouse.Show("Saved photo result could be better of shown preview. Hold down the left/right mouse on the photo to see the original photo and leave it for the filtered one\nIf you use crop (on original or already processed photo), the photo will be cropped only when saving (is recommended that you turn off the Enhance sharpness filter if you crop a small area).\nIn the latter case, the functionality of viewing the original photo by pressing the right/left mouse will be active only outside the rectangle area;\nthe right mouse click inside the cropped area will highlight it, while the left mouse click inside is necessary to move the rectangle.", this.pictureBoxMouse);
                }
        }

        private void toolTipMouse_Draw(object sender, DrawToolTipEventArgs e)
        {
            this.SetTooltip(e);
        }
        private void buttonrotate_ClickButtonArea(object Sender, MouseEventArgs e)
        {
        }

        private void cButton1_ClickButtonArea(object Sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Rotate180FlipX is a 180° turn plus a horizontal flip, which nets to a top-to-bottom
        /// mirror of the image.
        /// </summary>
        private void cButton1_Click(object sender, EventArgs e)
        {
            if (this.pictureBox1.Image != null)
            {
                // Called before any image is changed.
                KeepImagesTurnable();
                // type records which filtered version is on screen by comparing references: 1 for
                // filteredImage, 2 for filteredSecondImage, and 0 for any other image, such as the
                // original.
                int type = 0;
                if (pictureBox1.Image == this.filteredImage)
                {
                    type = 1; //version 1
                }
                else if (pictureBox1.Image == this.filteredSecondImage)
                {
                    type = 2; //version 2
                }
                Image image = this.pictureBox1.Image;
                // RotateFlip changes the bitmap in place, so filteredImage or filteredSecondImage
                // is changed too when it is the image on screen.
                image.RotateFlip(RotateFlipType.Rotate180FlipX);
                pictureBox1.Image = image;
                // The other filtered version gets the same flip, so both versions keep the same
                // orientation. With type 0, neither filtered version is touched.
                if (type == 1 && this.filteredSecondImage != null)
                {
                    Image image2 = this.filteredSecondImage;
                    image2.RotateFlip(RotateFlipType.Rotate180FlipX);
                    this.filteredSecondImage = image2;
                }
                else if (type == 2 && this.filteredImage != null)
                {
                    Image image2 = this.filteredImage;
                    image2.RotateFlip(RotateFlipType.Rotate180FlipX);
                    this.filteredImage = image2;
                }
                // flipx switches between 0 and 180 on every click, so after two clicks it is back
                // to 0, matching an unmirrored image.
                if (flipx == 0)
                {
                    flipx = 180;
                }
                else 
                {
                    flipx = 0;
                }
                // A crop chosen before the flip would point at the wrong part of the mirrored
                // image, so it is removed. The crop area in XR1/YR1/WR1/HR1 is then reset to the
                // whole image rectangle.
                removeCrop();
                // GetImageRectangle gives the area the image occupies inside the control after zoom and
                // letterboxing.
                Rectangle imageRect = GetImageRectangle();
                this.XR1 = imageRect.X;
                this.YR1 = imageRect.Y;
                this.WR1 = imageRect.Width;
                this.HR1 = imageRect.Height;
                // The crop button caption goes back to its plain label in the current language.
                if (this.radioButtonIta.Checked)
                {
                    cButtonCrop.Text = "Croppa";
                }
                else
                {
                    cButtonCrop.Text = "Crop";

                }
            }
        }

        /// <summary>
        /// Works like cButton1_Click, but RotateNoneFlipX mirrors left to right, and the toggle
        /// stored is flipy.
        /// </summary>
        private void cButton2_Click(object sender, EventArgs e)
        {
            if (this.pictureBox1.Image != null)
            {
                KeepImagesTurnable();
                int type = 0;
                if (pictureBox1.Image == this.filteredImage)
                {
                    type = 1; //version 1
                }
                else if (pictureBox1.Image == this.filteredSecondImage)
                {
                    type = 2; //version 2
                }
                // The image on screen is flipped in place and assigned back to the picture box.
                Image image = this.pictureBox1.Image;
                image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                pictureBox1.Image = image;
                // As in cButton1_Click, the other filtered version gets the same flip so the two
                // stay aligned; type 0 leaves both alone.
                if (type == 1 && this.filteredSecondImage != null)
                {
                    Image image2 = this.filteredSecondImage;
                    image2.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    this.filteredSecondImage = image2;
                }
                else if (type == 2 && this.filteredImage != null)
                {
                    Image image2 = this.filteredImage;
                    image2.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    this.filteredImage = image2;
                }
                // flipy switches between 0 and 180, so a second click brings it back to 0.
                if (flipy == 0)
                {
                    flipy = 180;
                }
                else
                {
                    flipy = 0;
                }
                // As in the vertical mirror, the crop is dropped and the crop area is reset to the
                // current image rectangle.
                removeCrop();
                Rectangle imageRect = GetImageRectangle();
                this.XR1 = imageRect.X;
                this.YR1 = imageRect.Y;
                this.WR1 = imageRect.Width;
                this.HR1 = imageRect.Height;
                if (this.radioButtonIta.Checked)
                {
                    cButtonCrop.Text = "Croppa";
                }
                else
                {
                    cButtonCrop.Text = "Crop";

                }
            }
        }

        private void cButton2_ClickButtonArea(object Sender, MouseEventArgs e)
        {
        }

        private void ApplyBtn_ClickButtonArea(object Sender, MouseEventArgs e)
        {
        }

        private void toolTipManual_Draw(object sender, DrawToolTipEventArgs e)
        {
            this.SetTooltip(e);
        }

       /// <summary>
       /// Runs on the worker thread, so every control change is queued to the UI thread with
       /// BeginInvoke. Only StopBtn is enabled during the run; the other action buttons are
       /// disabled until backgroundWorker2_RunWorkerCompleted enables them again.
       /// </summary>
       public void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                this.StopBtn.Enabled = true;
                this.OpenFileBtn.Enabled = false;
                this.button6.Enabled = false;
                this.folderbtn.Enabled = false;
                this.buttonrotate.Enabled = false;
                this.ApplyBtn.Enabled = false;
                this.ResetBtn.Enabled = false;
                this.saveBtn.Enabled = false;
                this.button7.Enabled = false;
                this.cButton1.Enabled = false;
                this.cButton2.Enabled = false;
                this.cButtonCrop.Enabled = false;
                button1.Enabled = false;
                button2.Enabled = false;
                button3.Enabled = false;
                button4.Enabled = false;
                btnEmpty.Enabled = false;
            });
            try
            {
                // The second version is built only when FirstApply returns true, deblur is off,
                // denoise or sharp is checked, and radioButtonDefault is selected. Every other
                // case sets secondApply to false, clears label8 and hides pictureBoxChange. For
                // example, with deblur checked, SecondApply is skipped even when FirstApply
                // succeeds.
                if (this.FirstApply() && !this.checkBoxDeblur.Checked)
                {
                    if (!this.denoisecheck.Checked && !this.sharpchk.Checked)
                    {
                        this.secondApply = false;
                        this.BeginInvoke((MethodInvoker)delegate
                        {
                            this.label8.Text = "";
                            this.pictureBoxChange.Visible = false;
                        });
                    }
                    else if (this.radioButtonDefault.Checked)
                    {
                        this.SecondApply();
                    }
                    else
                    {
                        this.secondApply = false;
                        this.BeginInvoke((MethodInvoker)delegate
                        {
                            this.label8.Text = "";
                            this.pictureBoxChange.Visible = false;
                        });
                    }
                }
                else
                {
                    this.secondApply = false;
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.label8.Text = "";
                        this.pictureBoxChange.Visible = false;
                    });
                }
                // filteredImage, the first version, is what ends up on screen after either path.
                // This is skipped if an earlier step throws.
                this.BeginInvoke((MethodInvoker)delegate
                {
                    this.pictureBoxMouse.Visible = true;
                    this.pictureBox1.Image = this.filteredImage;
                });
            }
            catch (Exception)
            {
                // Exceptions from FirstApply or SecondApply are caught here, so they do not reach
                // the Error property seen in backgroundWorker2_RunWorkerCompleted.
                ;
            }
            // The cursor reset is queued to the UI thread, while UseWaitCursor is cleared directly
            // from the worker thread. This runs whether or not the try block threw.
            this.BeginInvoke((MethodInvoker)delegate
            {
                Cursor.Current = Cursors.Default;
            });
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Reports how the run ended, then queues the control re-enabling that undoes the disabling
        /// done at the start of backgroundWorker2_DoWork.
        /// </summary>
        public void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is checked before Error, so a run that was cancelled and also has an error
            // shows only the cancel message.
            if (e.Cancelled)
            {
                if (this.radioButtonIta.Checked)
                {
                    MsgBox.Show("Il processamento della foto è stato cancellato", "", MsgBox.Buttons.OK, MsgBox.Icon.None, MsgBox.AnimateStyle.FadeIn);
                }
                else
                {
                    MsgBox.Show("Photo processing has been cancelled", "", MsgBox.Buttons.OK, MsgBox.Icon.None, MsgBox.AnimateStyle.FadeIn);
                }
            }
            else if (e.Error != null)
            {
                // The error text includes the exception message, in Italian or English.
                string text = "";
                if (this.radioButtonIta.Checked)
                {
                    text = string.Format("Errore durante l'elaborazione della foto: {0}", e.Error.Message);
                }
                else
                {
                    text = string.Format("Error processing photo: {0}", e.Error.Message);
                }
                MsgBox.Show(text, "", MsgBox.Buttons.OK, MsgBox.Icon.None, MsgBox.AnimateStyle.FadeIn);
            }
            this.BeginInvoke((MethodInvoker)delegate
            {
                // StopBtn goes back to disabled, since no run is active any more.
                this.StopBtn.Enabled = false;
                this.OpenFileBtn.Enabled = true;
                this.button6.Enabled = true;
                this.folderbtn.Enabled = true;
                this.buttonrotate.Enabled = true;
                this.ApplyBtn.Enabled = true;
                this.ResetBtn.Enabled = true;
                this.saveBtn.Enabled = true;
                this.button7.Enabled = true;
                this.cButton1.Enabled = true;
                this.cButton2.Enabled = true;
                this.cButtonCrop.Enabled = true;
                this.btnEmpty.Enabled = true;
                // button1 to button4 are enabled again only when manualChk is checked; otherwise
                // they stay disabled as backgroundWorker2_DoWork left them.
                if (this.manualChk.Checked)
                {
                    this.button1.Enabled = true;
                    this.button2.Enabled = true;
                    this.button3.Enabled = true;
                    this.button4.Enabled = true;
                }
            });
        }

    }
}
