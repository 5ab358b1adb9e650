/*
 * Event handlers for the photo window: pressing the picture box shows the original photo and
 * releasing it shows the enhanced version again. A right press inside the crop selection previews
 * the crop instead. The press and release handlers share openFile.FileName, isApply, rotation,
 * flipx, flipy and actual, and rebuild the original from disk with the same orientation, turn and
 * flip steps so it lines up with the current view. The rotate button turns the shown image and its
 * paired enhanced version together and counts the turn in rotation. The rest covers preset buttons
 * that set many controls at once, decimal key entry, hover colors, owner-drawn tooltips and
 * closing child windows on minimize.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Drawing.Drawing2D;
using Color = System.Drawing.Color;

namespace EqualizeImageTool
{
    public partial class Form1 : Form
    {
        private void redeyecheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // The red-eye strength field can be edited only while the red-eye option is checked.
            numericUpDownRedEyes.Enabled = redeyecheckbox.Checked;
        }

        private void toolTipShadow_Popup(object sender, PopupEventArgs e)
        {

        }

        private void pictureBox7_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.photo-vendor.example/");
        }

        /// <summary>
        /// Turns a typed '.' or ',' into the first character of the current culture's decimal
        /// separator, so either key enters a decimal point on any locale. For example, under a
        /// culture whose separator is ',', typing '.' puts ',' into the field.
        /// </summary>
        private void numericUpDownRedEyes_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (e.KeyChar.Equals('.') ||
                e.KeyChar.Equals(','))
            {

                e.KeyChar = CultureInfo.CurrentCulture.

                    NumberFormat.NumberDecimalSeparator.ToCharArray()[0];

            }
        }

        /// <summary>
        /// While the mouse is held down, this shows the untouched original after enhancement, or a
        /// black-masked crop preview on a right press inside the selection. pictureBox1_MouseUp
        /// undoes either view.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            

            // A press does nothing while Application.UseWaitCursor is set.
            if (Application.UseWaitCursor == true)
            {

            }
            else
            {
                // Nothing can be shown until the open dialog holds a file name.
                if (!string.IsNullOrWhiteSpace(openFile.FileName))
                {
                    bool isrect = false;

                    // The hit area is the selection grown by 4 pixels on each side, so a press on
                    // or just outside its border still counts. For example, a selection at
                    // (100,100) sized 50×50 is tested as (96,96) sized 58×58.
                    if (rect != null)
                    {
                        Rectangle re = new Rectangle(rect.rect.X - 4, rect.rect.Y - 4, rect.rect.Width + 8, rect.rect.Height + 8);

                        if (re.Contains(new Point(e.X, e.Y)) == true)
                        {
                            isrect = true;
                        }
                    }



                    if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                    {

                        // A press of either button outside the selection shows the original. A
                        // press inside it is handled by the crop preview branch below.
                        if (isrect == false)
                        {

                            if (!string.IsNullOrWhiteSpace(openFile.FileName))
                            {
                                // The original is reloaded only after enhancement has been
                                // applied. Before that, the box already shows the original.
                                if (isApply)
                                {

                                    // The image is read again from disk so the view shows the
                                    // photo with no filters applied.
                                    FileStream fs = new FileStream(openFile.FileName, FileMode.Open, FileAccess.Read);
                                    Image im = Image.FromStream(fs);

                                    // This looks up property 0x0112, the EXIF orientation tag, and
                                    // reads its first byte. Values 2 to 8 map to the RotateFlip
                                    // call that turns the stored pixels upright. A value of 1, a
                                    // missing tag or an empty value leaves the image unchanged.
                                    PropertyItem orientationProp = im.PropertyItems.Select(x => x).
                                            FirstOrDefault(
                                            x => x.Id == 0x0112);

                                    if (orientationProp != null && orientationProp.Value != null && orientationProp.Value.Count() > 0)
                                    {
                                        byte orientation = orientationProp.Value[0];

                                        if (orientation == 2) { im.RotateFlip(RotateFlipType.RotateNoneFlipX); }
                                        if (orientation == 3) { im.RotateFlip(RotateFlipType.Rotate180FlipNone); }
                                        if (orientation == 4) { im.RotateFlip(RotateFlipType.Rotate180FlipX); }
                                        if (orientation == 5) { im.RotateFlip(RotateFlipType.Rotate90FlipX); }
                                        if (orientation == 6) { im.RotateFlip(RotateFlipType.Rotate90FlipNone); }
                                        if (orientation == 7) { im.RotateFlip(RotateFlipType.Rotate270FlipX); }
                                        if (orientation == 8) { im.RotateFlip(RotateFlipType.Rotate270FlipNone); }

                                    }

                                    // After the EXIF correction, the user's own turn from
                                    // buttonrotate is applied on top. Only 90, 180 and 270 rotate;
                                    // 0 or any other value leaves the image as is. The order
                                    // matters because rotating and mirroring do not commute.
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

                                    // flipx equal to 180 applies Rotate180FlipX, which mirrors the
                                    // image top to bottom. flipy equal to 180 then applies
                                    // RotateNoneFlipX, a left-right mirror. Both come after the
                                    // rotation.
                                    if (flipx == 180)
                                    {
                                        im.RotateFlip(RotateFlipType.Rotate180FlipX);

                                    }

                                    if (flipy == 180)
                                    {
                                        im.RotateFlip(RotateFlipType.RotateNoneFlipX);

                                    }

                                    // Image.FromStream reads lazily, so the picture box gets a copy
                                    // and the stream is closed once the image is disposed.
                                    pictureBox1.Image = new Bitmap(im);
                                    // The copy made by new Bitmap(im) no longer needs the source
                                    // image or the stream, so both can be released.
                                    im.Dispose();
                                    fs.Close();

                                }
                            }
                        }
                        else
                        {
                            // A right press inside the selection builds a preview with only the
                            // selected area visible.
                            if (isrect == true && e.Button == MouseButtons.Right && pictureBox1.Image != null)
                            {
                                // Where the zoomed image sits inside the control, letterbox offsets included.
                                Rectangle imageRect = GetImageRectangle();

                                // XR1, YR1, WR1 and HR1 are updated so they hold the displayed
                                // image's place in control pixels. The crop maths below subtracts
                                // the offset and scales by the size.
                                XR1 = imageRect.X;
                                YR1 = imageRect.Y;
                                WR1 = imageRect.Width;
                                HR1 = imageRect.Height;

                                int imageWidth = pictureBox1.Image.Width;
                                int imageHeight = pictureBox1.Image.Height;

                                // The selection is converted from control coordinates to image
                                // pixels. For example, take a 4000×3000 image drawn at X=50 with
                                // width 800. A selection at X=250 gives rectX=200, ratioX=5.0 and
                                // cropX=1000, and a 100-pixel-wide selection gives cropWidth=500.
                                // The (int) casts truncate toward zero.
                                int rectX = rect.rect.X - XR1;
                                int rectY = rect.rect.Y - YR1;

                                double ratioX = (double)imageWidth / WR1;
                                double ratioY = (double)imageHeight / HR1;

                                int cropX = (int)(rectX * ratioX);
                                int cropY = (int)(rectY * ratioY);
                                int cropWidth = (int)(rect.rect.Width * ratioX);
                                int cropHeight = (int)(rect.rect.Height * ratioY);

                                // The preview is the same size as the image and starts fully
                                // black.
                                Bitmap preview = new Bitmap(pictureBox1.Image.Width, pictureBox1.Image.Height);

                                using (Graphics g = Graphics.FromImage(preview))
                                {
                                    Rectangle background = new Rectangle(0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height);
                                    g.FillRectangle(Brushes.Black, background);
                                }

                                // The crop region is copied into the preview at the same
                                // coordinates it has in the source. Everything outside it stays
                                // black.
                                CopyRegionIntoImage((Bitmap)pictureBox1.Image, new Rectangle(cropX, cropY, cropWidth, cropHeight), ref preview, new Rectangle(cropX, cropY, cropWidth, cropHeight));

                                // The image being replaced is not disposed here. MouseUp disposes
                                // the preview when it swaps the view back.
                                pictureBox1.Image = preview;
                            }
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Restores the view after a press. With an applied result, it shows the version chosen by
        /// actual; otherwise it reloads the original from disk, which also clears any crop preview
        /// left by MouseDown.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {


            // Releases are ignored while Application.UseWaitCursor is set, matching the press
            // handler.
            if (Application.UseWaitCursor == true)
            {

            }
            else
            {
                if (!string.IsNullOrWhiteSpace(openFile.FileName))
                {
                    if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                    {
                        if (!string.IsNullOrWhiteSpace(openFile.FileName))
                        {
                            // The original or crop preview shown while pressed is disposed once
                            // replaced below; the two enhanced versions are kept.
                            Image shown = pictureBox1.Image;
                            // The applied branch needs filteredImage to exist. The second version
                            // is shown only when actual is not "first" and filteredSecondImage is
                            // non-null; otherwise the current image stays.
                            if (isApply && filteredImage != null)
                            {



                                if (actual == "first")
                                {
                                    if (filteredImage != null) { pictureBox1.Image = filteredImage; }

                                }
                                else
                                {
                                    if (filteredSecondImage != null) { pictureBox1.Image = filteredSecondImage; }

                                }




                            }
                            else
                            {

                                // This rebuilds the original with the same EXIF, rotation and flip
                                // steps as pictureBox1_MouseDown. The two blocks must be kept in
                                // step, or the reloaded photo will not line up with the rotated
                                // view.
                                FileStream fs = new FileStream(openFile.FileName, FileMode.Open, FileAccess.Read);
                                Image im = Image.FromStream(fs);

                                PropertyItem orientationProp = im.PropertyItems.Select(x => x).
                                        FirstOrDefault(
                                        x => x.Id == 0x0112);

                                if (orientationProp != null && orientationProp.Value != null && orientationProp.Value.Count() > 0)
                                {
                                    byte orientation = orientationProp.Value[0];

                                    if (orientation == 2) { im.RotateFlip(RotateFlipType.RotateNoneFlipX); }
                                    if (orientation == 3) { im.RotateFlip(RotateFlipType.Rotate180FlipNone); }
                                    if (orientation == 4) { im.RotateFlip(RotateFlipType.Rotate180FlipX); }
                                    if (orientation == 5) { im.RotateFlip(RotateFlipType.Rotate90FlipX); }
                                    if (orientation == 6) { im.RotateFlip(RotateFlipType.Rotate90FlipNone); }
                                    if (orientation == 7) { im.RotateFlip(RotateFlipType.Rotate270FlipX); }
                                    if (orientation == 8) { im.RotateFlip(RotateFlipType.Rotate270FlipNone); }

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

                                pictureBox1.Image = new Bitmap(im);
                                im.Dispose();
                                fs.Close();

                            }
                            // The image that was showing is disposed only when it has really been
                            // replaced and is neither of the two enhanced versions. Those two stay
                            // alive so the view can switch back to them.
                            if (shown != pictureBox1.Image && shown != filteredImage && shown != filteredSecondImage) { shown?.Dispose(); }
                        }

                    }
                }

            }

        }

        /// <summary>
        /// Turns the displayed picture 90° clockwise in place. If it is one of the two enhanced
        /// versions, the other one is turned too, so switching versions later shows the same
        /// orientation.
        /// </summary>
        private void buttonrotate_Click(object sender, EventArgs e)
        {

            if (pictureBox1.Image != null)
            {
                // KeepImagesTurnable runs before any rotation.
                KeepImagesTurnable();
                // imagetype records which enhanced version is on screen before the rotation: 0
                // means neither, 1 the first, 2 the second. The partner version is then turned
                // once too.
                int imagetype = 0;
                if (pictureBox1.Image == filteredImage)
                {
                    imagetype = 1;//filteredimage
                }
                else if (pictureBox1.Image == filteredSecondImage)
                {
                    imagetype = 2;//filteredsecondimage
                }

                // RotateFlip changes the image object itself. Assigning it back to the picture box
                // makes the control show the new orientation.
                Image im = pictureBox1.Image;
                im.RotateFlip(RotateFlipType.Rotate90FlipNone);
                pictureBox1.Image = im;

                if (imagetype == 1 && filteredSecondImage != null)
                {
                    Image im2 = filteredSecondImage;
                    im2.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    filteredSecondImage = im2;
                }
                else if (imagetype == 2 && filteredImage != null)
                {
                    Image im1 = filteredImage;
                    im1.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    filteredImage = im1;
                }

                // rotation counts the total turn for the reload code in the mouse handlers: 0 → 90
                // → 180 → 270 → 0. Any unexpected value restarts at 0.
                if (rotation == 0)
                {
                    rotation = 90;
                }
                else if (rotation == 90)
                {
                    rotation = 180;
                }
                else if (rotation == 180)
                {
                    rotation = 270;
                }
                else
                {
                    rotation = 0;
                }

                // The old selection no longer matches the turned image, so it is cleared. The
                // image's on-screen rectangle is then measured again, because a 90° turn swaps
                // width and height and moves the letterbox offsets.
                removeCrop();

                Rectangle imageRect = GetImageRectangle();

                XR1 = imageRect.X;
                YR1 = imageRect.Y;
                WR1 = imageRect.Width;
                HR1 = imageRect.Height;

                // The crop button caption is reset in the language chosen by the radio buttons.
                if (radioButtonIta.Checked)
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
        /// Switches the view between the two enhanced versions, and the hint label explains which
        /// one is shown in the chosen language. Any value of actual other than "first" switches
        /// back to "first".
        /// </summary>
        private void pictureBoxChange_Click(object sender, EventArgs e)
        {
           
            if (Application.UseWaitCursor == true)
            {

            }
            else
            {
                if (actual == "first")
                {
                    actual = "second";
                    // filteredSecondImage may be null here; the picture box then shows nothing.
                    pictureBox1.Image = filteredSecondImage;
                    if (radioButtonIta.Checked)
                    {
                        label8.Text = "VERSIONE 2(ideale per foto di natura):se preferisci il risultato precedente,riclicca sul bottone accanto";
                    }
                    else
                    {
                        label8.Text = "VERSION 2(ideal for nature photos):if you prefer previous version,re-click on the button next to it";

                    }
                }
                else
                {


                    actual = "first";
                    pictureBox1.Image = filteredImage;
                    if (radioButtonIta.Checked)
                    {
                        label8.Text = "VERSIONE 1 : se la foto è sfocata (può accadere con alcune foto di natura), clicca sul bottone accanto";
                    }
                    else
                    {
                        label8.Text = "VERSION 1: if photo is brurry (it can happen with some nature photos), click on the button next to it";
                    }
                }

            }
        }

        /// <summary>
        /// The auto-level option turns both its strength field and panel11 on or off.
        /// </summary>
        private void autolevel_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownAutoLevel.Enabled = autolevel.Checked;
            panel11.Enabled = autolevel.Checked;
        }

        /// <summary>
        /// Same decimal separator mapping as the red-eye field: '.' or ',' becomes the current
        /// culture's separator.
        /// </summary>
        private void numericUpDownAutoLevel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') ||
             e.KeyChar.Equals(','))
            {

                e.KeyChar = CultureInfo.CurrentCulture.

                    NumberFormat.NumberDecimalSeparator.ToCharArray()[0];

            }
        }

        /// <summary>
        /// The highlight option turns both highlight fields and panel4 on or off together.
        /// </summary>
        private void checkBoxHighlight_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownHighLight.Enabled = checkBoxHighlight.Checked;
            numericUpDownHighlight2.Enabled = checkBoxHighlight.Checked;
            panel4.Enabled = checkBoxHighlight.Checked;
        }

        /// <summary>
        /// Same decimal separator mapping as the other numeric fields.
        /// </summary>
        private void numericUpDownHighLight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') ||
                e.KeyChar.Equals(','))
            {

                e.KeyChar = CultureInfo.CurrentCulture.

                    NumberFormat.NumberDecimalSeparator.ToCharArray()[0];

            }
        }

        /// <summary>
        /// Same decimal separator mapping as the other numeric fields.
        /// </summary>
        private void numericUpDownHighlight2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.') ||
               e.KeyChar.Equals(','))
            {

                e.KeyChar = CultureInfo.CurrentCulture.

                    NumberFormat.NumberDecimalSeparator.ToCharArray()[0];

            }
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each shadow strength radio button writes its fixed value into numericUpDownShadow: 0.5,
        /// 1.0 or 3.0. The value must lie within the field's Minimum and Maximum, or NumericUpDown
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void radioButtonShadowLow_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownShadow.Value = Convert.ToDecimal(0.5);
        }

        private void radioButtonShadowMedium_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownShadow.Value = Convert.ToDecimal(1.0);
        }

        private void radioButtonShadowHigh_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownShadow.Value = Convert.ToDecimal(3.0);
        }


        /// <summary>
        /// Each highlight strength radio button writes its fixed value into
        /// numericUpDownHighlight2: 265, 300 or 400.
        /// </summary>
        private void radioButtonLightLow_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownHighlight2.Value = Convert.ToDecimal(265);
        }

        private void radioButtonLightMedium_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownHighlight2.Value = Convert.ToDecimal(300);
        }

        private void radioButtonLightHigh_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownHighlight2.Value = Convert.ToDecimal(400);
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This preset runs only when its button becomes checked, not when it is cleared. Setting
        /// the checkboxes and radio buttons raises their own CheckedChanged handlers at once. For
        /// example, checkBoxHighlight=false disables the highlight fields, and radioButtonShadowLow
        /// sets the shadow value to 0.5.
        /// </summary>
        private void radioButtonDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDefault.Checked)
            {
                radioButtonLow.Checked = true;
                radioButtonSharp2.Checked = true;
                radioButtonShadowLow.Checked = true;
                radioButtonLightLow.Checked = true;
                equalizeHDR.Checked = true;
                redeyecheckbox.Checked = false;
                checkBoxDeblur.Checked = false;
                autolevel.Checked = true;
                // The default preset keeps denoise and sharpen on, and it enables panel2 and
                // panel12 while the other two presets disable them.
                manualChk.Checked = true;
                denoisecheck.Checked = true;
                sharpchk.Checked = true;
                checkBoxgamma.Checked = false;
                checkBoxHighlight.Checked = false;

                radioButtonAutolevels1.Checked = true;

                // Fixed starting values for the adjustment fields. Each must fit its control's
                // range.
                huenumericUpDown.Value = Convert.ToDecimal(0.0);
                satnumericUpDown.Value = Convert.ToDecimal(0.98);
                brightnumericUpDown.Value = Convert.ToDecimal(-2.0);
                contUpDown.Value = Convert.ToDecimal(1.0);
                numericUpDownShadow.Value = Convert.ToDecimal(0.5);

                numericUpDownAutoLevel.Value = Convert.ToDecimal(1.0);



                panel2.Enabled = true;
                panel12.Enabled = true;
                panel3.Enabled = true;
                panel4.Enabled = false;
                panel11.Enabled = true;
                numericUpDownRedEyes.Value = Convert.ToDecimal(1.9);


                numericUpDownHighLight.Value = Convert.ToDecimal(75);
                numericUpDownHighlight2.Value = Convert.ToDecimal(265);

                numericUpDownDeblur.Value = Convert.ToDecimal(12);
                radioButtonDeblurMedium.Checked = true;

                panel13.Enabled = false;

            }
        }

        /// <summary>
        /// This nature preset matches the default one except that denoise and sharpen are off and
        /// panel2 and panel12 are disabled.
        /// </summary>
        private void radioButtonNature_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNature.Checked)
            {
                radioButtonAutolevels1.Checked = true;
                radioButtonLow.Checked = true;
                radioButtonSharp2.Checked = true;
                radioButtonShadowLow.Checked = true;
                radioButtonLightLow.Checked = true;
                equalizeHDR.Checked = true;
                redeyecheckbox.Checked = false;
                checkBoxDeblur.Checked = false;
                autolevel.Checked = true;
                manualChk.Checked = true;
                denoisecheck.Checked = false;
                sharpchk.Checked = false;
                checkBoxgamma.Checked = false;
                checkBoxHighlight.Checked = false;

                huenumericUpDown.Value = Convert.ToDecimal(0.0);
                satnumericUpDown.Value = Convert.ToDecimal(0.98);
                brightnumericUpDown.Value = Convert.ToDecimal(-2.0);
                contUpDown.Value = Convert.ToDecimal(1.0);
                numericUpDownShadow.Value = Convert.ToDecimal(0.5);
                numericUpDownAutoLevel.Value = Convert.ToDecimal(1.0);


                panel2.Enabled = false;
                panel12.Enabled = false;
                panel3.Enabled = true;
                panel4.Enabled = false;
                panel11.Enabled = true;
                numericUpDownRedEyes.Value = Convert.ToDecimal(1.9);


                numericUpDownHighLight.Value = Convert.ToDecimal(75);
                numericUpDownHighlight2.Value = Convert.ToDecimal(265);

                numericUpDownDeblur.Value = Convert.ToDecimal(12);
                radioButtonDeblurMedium.Checked = true;

                panel13.Enabled = false;

            }
        }

        /// <summary>
        /// This preset leaves only denoise on. Equalize, levels, manual, sharpen, gamma and
        /// highlight are off. Saturation is 1.0 and brightness 0.0, and every option panel is
        /// disabled.
        /// </summary>
        private void radioButtonDenoise_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDenoise.Checked)
            {
                radioButtonAutolevels1.Checked = true;
                radioButtonLow.Checked = true;
                radioButtonSharp2.Checked = true;
                radioButtonShadowLow.Checked = true;
                radioButtonLightLow.Checked = true;
                equalizeHDR.Checked = false;
                redeyecheckbox.Checked = false;
                checkBoxDeblur.Checked = false;
                // Clearing autolevel disables panel11 through its handler, and panel11 is also set
                // to disabled below.
                autolevel.Checked = false;
                manualChk.Checked = false;
                denoisecheck.Checked = true;
                sharpchk.Checked = false;
                checkBoxgamma.Checked = false;
                checkBoxHighlight.Checked = false;

                huenumericUpDown.Value = Convert.ToDecimal(0.0);
                satnumericUpDown.Value = Convert.ToDecimal(1.0);
                brightnumericUpDown.Value = Convert.ToDecimal(0.0);
                contUpDown.Value = Convert.ToDecimal(1.0);
                numericUpDownShadow.Value = Convert.ToDecimal(0.5);
                numericUpDownAutoLevel.Value = Convert.ToDecimal(1.0);

                panel2.Enabled = false;
                panel12.Enabled = false;
                panel3.Enabled = false;
                panel4.Enabled = false;
                panel11.Enabled = false;
                numericUpDownRedEyes.Value = Convert.ToDecimal(1.9);

                numericUpDownHighLight.Value = Convert.ToDecimal(75);
                numericUpDownHighlight2.Value = Convert.ToDecimal(265);

                numericUpDownDeblur.Value = Convert.ToDecimal(12);
                radioButtonDeblurMedium.Checked = true;

                panel13.Enabled = false;


            }
        }

        /// <summary>
        /// Each button below uses a pair of handlers: hovering sets the light yellow RGB
        /// 255,230,159 and leaving restores the pale blue RGB 225,236,249. A new button needs both
        /// handlers with the same two values.
        /// </summary>
        private void button5_MouseLeave(object sender, EventArgs e)
        {
            button5.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void button5_MouseHover(object sender, EventArgs e)
        {
            button5.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void button7_MouseLeave(object sender, EventArgs e)
        {
            button7.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void button7_MouseHover(object sender, EventArgs e)
        {
            button7.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void buttonrotate_MouseLeave(object sender, EventArgs e)
        {
            buttonrotate.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void buttonrotate_MouseHover(object sender, EventArgs e)
        {
            buttonrotate.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void OpenFileBtn_MouseLeave(object sender, EventArgs e)
        {
            OpenFileBtn.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void OpenFileBtn_MouseHover(object sender, EventArgs e)
        {
            OpenFileBtn.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void button6_MouseLeave(object sender, EventArgs e)
        {
            button6.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void button6_MouseHover(object sender, EventArgs e)
        {
            button6.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void folderbtn_MouseLeave(object sender, EventArgs e)
        {
            folderbtn.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void folderbtn_MouseHover(object sender, EventArgs e)
        {
            folderbtn.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void button1_MouseHover(object sender, EventArgs e)
        {
            button1.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void button1_MouseLeave(object sender, EventArgs e)
        {
            button1.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void button2_MouseLeave(object sender, EventArgs e)
        {
            button2.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void button2_MouseHover(object sender, EventArgs e)
        {
            button2.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void button3_MouseLeave(object sender, EventArgs e)
        {
            button3.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void button3_MouseHover(object sender, EventArgs e)
        {
            button3.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void button4_MouseLeave(object sender, EventArgs e)
        {
            button4.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void button4_MouseHover(object sender, EventArgs e)
        {
            button4.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void ApplyBtn_MouseLeave(object sender, EventArgs e)
        {
            ApplyBtn.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void ApplyBtn_MouseHover(object sender, EventArgs e)
        {
            ApplyBtn.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void ResetBtn_MouseLeave(object sender, EventArgs e)
        {
            this.ResetBtn.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void ResetBtn_MouseHover(object sender, EventArgs e)
        {
            this.ResetBtn.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void StopBtn_MouseLeave(object sender, EventArgs e)
        {
            this.StopBtn.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void StopBtn_MouseHover(object sender, EventArgs e)
        {
            this.StopBtn.BackColor = Color.FromArgb(255, 230, 159);
        }

        private void saveBtn_MouseLeave(object sender, EventArgs e)
        {
            this.saveBtn.BackColor = Color.FromArgb(225, 236, 249);
        }

        private void saveBtn_MouseHover(object sender, EventArgs e)
        {
            this.saveBtn.BackColor = Color.FromArgb(255, 230, 159);
        }

        /// <summary>
        /// Shared painter for the owner-drawn tooltips. It draws the standard background and
        /// border, then the text in 8.75 pt Segoe UI at a 2-pixel inset. The font is created and
        /// disposed on each paint.
        /// </summary>
        private void SetTooltip(DrawToolTipEventArgs e)
        {
            using Font ft = new Font("Segoe UI", 8.75f);
            e.DrawBackground();
            e.DrawBorder();
            e.Graphics.DrawString(e.ToolTipText, ft, Brushes.Black, new PointF(2, 2));
        }

        private void toolTipGamma_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipShadow_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipRedEye_Draw(object sender, DrawToolTipEventArgs e)
        {

            SetTooltip(e);


        }

        private void toolTipDenoise_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipSharp_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipSupport_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipHelp_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipLevels_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipHighlight_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);

        }

        /// <summary>
        /// Returns true only when the whole form rectangle fits inside the working area of one
        /// screen. A form that straddles two monitors, or is partly hidden behind the taskbar,
        /// returns false.
        /// </summary>
        public bool IsOnScreen(Form form)
        {

            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle formRectangle = new Rectangle(form.Left, form.Top, form.Width, form.Height);

                if (screen.WorkingArea.Contains(formRectangle))
                {
                    return true;
                }
            }

            return false;
        }

        private void panel5_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Traces a rounded rectangle outline with four quarter arcs of diameter radius*2, going
        /// clockwise from the top-right corner; CloseFigure joins them with straight edges. For
        /// example, with radius 5 and width 100, the top-right arc box starts at X+90. The path is
        /// disposed after drawing.
        /// </summary>
        private void DrawRoundRect(Graphics g, Pen p, float X, float Y, float width, float height, float radius)
        {
            GraphicsPath gp = new GraphicsPath();

            gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
            gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            g.DrawPath(p, gp);
            gp.Dispose();

        }

        private void folderbtn_ClickButtonArea(Object Sender, MouseEventArgs e)
        {

        }

        private void toolTipChange_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipDenoiseProfile_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipNatureProfile_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void toolTipDefaultProfile_Draw(object sender, DrawToolTipEventArgs e)
        {
            SetTooltip(e);
        }

        private void button6_ClickButtonArea(Object Sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Opening through the dialog reuses the form's drag-and-drop loading path. The chosen file
        /// is wrapped as a FileDrop data object and passed to OnDragEnter.
        /// </summary>
        private void OpenFileBtn_ClickButtonArea(Object Sender, MouseEventArgs e)
        {
            // The dialog holds the open photo's name; a file the drop code rejects leaves it as it was.
            string current = openFile.FileName;
            Image shown = pictureBox1.Image;
            // A new image in the picture box afterwards means the load succeeded. If it is
            // unchanged, the earlier name is put back.
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                ((IDropTarget)this).OnDragEnter(new DragEventArgs(new DataObject(DataFormats.FileDrop, new string[] { openFile.FileName }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            }
            if (pictureBox1.Image == shown)
            {
                openFile.FileName = current;
            }
        }

        private void button7_ClickButtonArea(Object Sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// When the window is minimized, open windows named SettingsForm and OpenUrlForm are looked
        /// up in Application.OpenForms and closed. A name that is not open returns null and is
        /// skipped.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                Form settingsForm = Application.OpenForms["SettingsForm"];
                Form openUrlForm = Application.OpenForms["OpenUrlForm"];

                if (settingsForm != null) { settingsForm.Close(); }
                if (openUrlForm != null) { openUrlForm.Close(); }
            }
        }

        private void saveBtn_ClickButtonArea(Object Sender, MouseEventArgs e)
        {

        }

        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void Form1_Move(object sender, EventArgs e)
        {

        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {

        }

        private void Form1_ResizeBegin(object sender, EventArgs e)
        {

        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {

        }

        private void Form1_MouseClick(object sender, MouseEventArgs e)
        {


        }

        private void Form1_Click(object sender, EventArgs e)
        {

        }

        private void Form1_DoubleClick(object sender, EventArgs e)
        {



        }
    }
}
