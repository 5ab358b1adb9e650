/*
 * Builds enhanced previews of a chosen photo and saves the result, using temp files in a folder
 * taken from the TempPath setting, or a folder under the Personal folder, with paths joined by the
 * Separator setting, which defaults to "/". FirstApply passes the control values to Torvavik's
 * Filter and loads its BMP as version 1. SecondApply resizes the photo itself, can run RedEye.exe,
 * then runs ImgEqualization.exe with an argument string built from the controls and loads its
 * output as version 2. ApplyCode and saveBtn_Click each start a new abortable background worker
 * after aborting a busy one. Shared fields carry state between handlers: rotation, flips, the
 * running child's processId, isApply, secondApply and both filtered images. ResetBtn_Click reloads
 * the photo and restores every default.
 */
namespace EqualizeImageTool;

using ImageResizer;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

public partial class Form1 : Form
{
	/// <summary>
	/// Makes version 2 by running two external tools one after the other, passing files through the
	/// temp folder, and ends with filteredSecondImage set and secondApply true; any exception goes
	/// to the outer catch.
	/// </summary>
	private void SecondApply()
	{
		// An empty or whitespace FileName means no photo is loaded, and the method then does
		// nothing.
		if (!string.IsNullOrWhiteSpace(openFile.FileName))
		{
			// start apply process
			try
			{
				// The separator joins every temp path below and also the relative paths of both
				// executables.
				string separator = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["Separator"]) ? "/" : System.Configuration.ConfigurationManager.AppSettings["Separator"].Trim();
				bool debug = false;
				// TryParse leaves debug false when the setting is missing or is not a boolean
				// string.
				bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["debug"], out debug);

				// get main directory of tool
				string app_path = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + separator + "TorvaVikTemp";
				// The folder is not created here, so if it is missing the first AppendAllText or
				// Save throws and the outer catch shows the error.
				string parentDirectoryTool = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? app_path : ConfigurationManager.AppSettings["TempPath"].Trim();


				string debugMessage = "";
				// Debug lines are appended to debug.txt in the temp folder, each prefixed with
				// DateTime.Now in the current culture.
				if (debug)
				{
					debugMessage = DateTime.Now + "\n - ---------------START APPLY PROCESS----------------" + Environment.NewLine;
					File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);

					debugMessage = DateTime.Now + " - Import original photo" + Environment.NewLine;
					File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);
				}

				// Get image
				using FileStream originalImageStream = new FileStream(openFile.FileName, FileMode.Open, FileAccess.Read);
				// Image.FromStream needs its stream open for as long as the image is used, so the
				// stream is closed only after the image is disposed further down.
				Image originalImage = Image.FromStream(originalImageStream);

				var orientationId = 274;
				// Looks up property item 274, whose first value byte picks one of the turn or flip
				// cases below.
				var orientation = originalImage.PropertyItems.Select(x => x).FirstOrDefault(x => x.Id == orientationId);

				// The ifs are independent, but one byte matches at most one case; 1, or any value
				// outside 2 to 8, leaves the image as it is.
				if (orientation != null && orientation.Value != null && orientation.Value.Count() > 0)
				{
					if (orientation.Value[0] == 2)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX); // Top-right
					if (orientation.Value[0] == 3)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone); // Bottom-right  
					if (orientation.Value[0] == 4)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX); // Bottom-left  
					if (orientation.Value[0] == 5)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipX); // Left-top
					if (orientation.Value[0] == 6)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone); // Right-top  
					if (orientation.Value[0] == 7)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipX); // Right-bottom 
					if (orientation.Value[0] == 8)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone); // Left-bottom
				}

				// The user's rotation is applied after the orientation fix, so it turns the
				// upright view; only 90, 180 and 270 act, and 0 or any other value leaves the
				// image alone.
				if (rotation == 90)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
				else if (rotation == 180)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
				else if (rotation == 270)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);

				// Rotate180FlipX is the same as a top-to-bottom flip, so flipx turns the picture
				// upside down, while flipy below mirrors it left to right.
				if (flipx == 180)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
				if (flipy == 180)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);

				//resize image

				string imagetofilter = parentDirectoryTool + separator + Path.GetFileNameWithoutExtension(openFile.FileName) + "resized.bmp";
				// Kept apart because imagetofilter may be switched to the red-eye output, and the
				// resized file must still be deleted at the end.
				string todelete = imagetofilter;
				// FirstApply also passes 1400 to Filter, so both versions work on a copy of the
				// same size.
				int scale = 1400;

				if (debug)
				{
					debugMessage = DateTime.Now + " - Resize photo" + Environment.NewLine;
					File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);
				}

				// In "default" mode a photo of 4000x3000 becomes 1400 wide and about 1050 high,
				// while a photo whose longer side is already 1400 or less keeps its size and only
				// gets even sides.
				Image resizedImage = ImageResizer(originalImage, scale, "default");
				resizedImage.Save(imagetofilter, System.Drawing.Imaging.ImageFormat.Bmp);
				// These even sizes are the last two arguments given to ImgEqualization.exe.
				int width = resizedImage.Width;
				int height = resizedImage.Height;

				// From here on the BMP on disk is the only copy of the working image.
				originalImage.Dispose();
				resizedImage.Dispose();
				originalImageStream.Close();

				// red eyes correction
				bool redEyesApplied = false;
				if (redeyecheckbox.Checked)
				{

					if (debug)
					{
						debugMessage = DateTime.Now + " - Start red eyes correction" + Environment.NewLine;
						File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);
					}

					ProcessStartInfo info = new ProcessStartInfo();
					// The path is relative, so the equalizer folder is resolved against the
					// current working directory.
					info.FileName = "equalizer"+separator+"RedEye.exe";

					// For temp/photoresized.bmp the output is temp/photoresized_redeyes.bmp.
					string redEyesFile = Path.GetDirectoryName(imagetofilter) + separator + Path.GetFileNameWithoutExtension(imagetofilter) + "_redeyes.bmp";
					// Arguments are the quoted input, the quoted output, then the red-eye value in
					// invariant culture, so 1.9 is sent as "1.9" even under an Italian locale.
					info.Arguments = "\"" + imagetofilter + "\" \"" + redEyesFile + "\" "+numericUpDownRedEyes.Value.ToString(CultureInfo.InvariantCulture);
					info.CreateNoWindow = true;
					// UseShellExecute must be false for CreateNoWindow and stream redirection to
					// take effect.
					info.UseShellExecute = false;
					if (debug)
					{
						info.RedirectStandardError = true;
						info.RedirectStandardOutput = true;
					}
					Process processToRun = Process.Start(info);
					// processId holds the running child's id and is set back to -1 once it exits,
					// so -1 means no tool is running.
					processId = processToRun.Id;

					if (debug)
					{
						// Both streams are read to the end before WaitForExit, standard output in
						// the background while error output is read, so the child is never left
						// blocked on a full pipe.
						var outputRead = processToRun.StandardOutput.ReadToEndAsync();
						// outputRead.Result blocks until standard output has been read to the end,
						// after standard error has been read in full.
						debugMessage = DateTime.Now + " - Any Errors" + (processToRun.StandardError == null ? "" : processToRun.StandardError.ReadToEnd()) + "-" + outputRead.Result + Environment.NewLine;
						File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);
					}

					// WaitForExit has no timeout, so a tool that never exits holds this thread.
					processToRun.WaitForExit();
					processId = -1;
					// When RedEye.exe writes no file, the pipeline goes on with the resized image
					// and nothing is reported.
					if (File.Exists(redEyesFile))
					{
						imagetofilter = redEyesFile;
						redEyesApplied = true;
					}
				}

				if (debug)
				{
					debugMessage = DateTime.Now + " - Start avisynth" + Environment.NewLine;
					File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);
				}

				// Run process filter to enhace the image
				string equalizerInput = imagetofilter;
				// ImgEqualization.exe reads its arguments by position, and this order must match
				// it.
				ProcessStartInfo infoAvisynth = new ProcessStartInfo();
				infoAvisynth.FileName = "equalizer"+separator+"ImgEqualization.exe";


				// After the input path come HDR flag, shadow, autolevel flag, autolevel value,
				// fixed 0, spatial 6, manual flag, hue, saturation, brightness, contrast, gamma
				// flag, highlight flag, two highlight values, autolevels mode, path, width and
				// height; each part starts with a space.
				string arguments = "";

				if (equalizeHDR.Checked)
					arguments += " 1";
				else
					arguments += " 0";

				// set shadow
				string shadow = "0.5";
				// Invariant culture keeps "." as the decimal point, so the tool gets "0.5" and
				// never "0,5".
				if (!string.IsNullOrWhiteSpace(numericUpDownShadow.Value.ToString(CultureInfo.InvariantCulture)))
					shadow = numericUpDownShadow.Value.ToString(CultureInfo.InvariantCulture);
				arguments += " " + shadow;

				// set autolevel
				if (autolevel.Checked)
					arguments += " 1";
				else
					arguments += " 0";

				string autoLevelValue = "1.0";
				if (!string.IsNullOrWhiteSpace(numericUpDownAutoLevel.Value.ToString(CultureInfo.InvariantCulture)))
					autoLevelValue = numericUpDownAutoLevel.Value.ToString(CultureInfo.InvariantCulture);
				arguments += " " + autoLevelValue;

				// This 0 and the spatial value 6 are fixed and follow no control.
				arguments += " 0";

				string spatial = "6";
				arguments += " " + spatial;

				if (manualChk.Checked)
					arguments += " 1";
				else
					arguments += " 0";

				string hue = huenumericUpDown.Value.ToString(CultureInfo.InvariantCulture);
				string saturation = satnumericUpDown.Value.ToString(CultureInfo.InvariantCulture);
				string brightness = brightnumericUpDown.Value.ToString(CultureInfo.InvariantCulture);
				string contrast = contUpDown.Value.ToString(CultureInfo.InvariantCulture);

				// After a reset these four are 0, 0.98, -2 and 1.
				arguments += " " + hue + " " + saturation + " " + brightness + " " +
					contrast;

				if (checkBoxgamma.Checked)
					arguments += " 1";
				else
					arguments += " 0";

				if (checkBoxHighlight.Checked)
					arguments += " 1";
				else
					arguments += " 0";

				string highlight = "75";
				if (!string.IsNullOrWhiteSpace(numericUpDownHighLight.Value.ToString(CultureInfo.InvariantCulture)))
					highlight = numericUpDownHighLight.Value.ToString(CultureInfo.InvariantCulture);
				arguments += " " + highlight;

				string highlight2 = "265";
				if (!string.IsNullOrWhiteSpace(numericUpDownHighlight2.Value.ToString(CultureInfo.InvariantCulture)))
					highlight2 = numericUpDownHighlight2.Value.ToString(CultureInfo.InvariantCulture);
				arguments += " " + highlight2;
				// Autolevels mode is 2, 3 or 4 from its radio button and 1 otherwise, the same
				// mapping FirstApply uses for autolevelsMode.
				if (radioButtonAutolevels2.Checked)
					arguments += " 2";
				else if (radioButtonAutolevels3.Checked)
					arguments += " 3";
				else if (radioButtonAutolevels4.Checked)
					arguments += " 4";
				else arguments += " 1";

				// The path sent again here is the base name to which the tool's output name is
				// joined, as fileBitmap below shows.
				arguments += " \"" + imagetofilter + "\"";
				arguments += " " + width.ToString() + " " + height.ToString();
				infoAvisynth.Arguments = "\"" + equalizerInput + "\"" + arguments;


				infoAvisynth.CreateNoWindow = true;
				infoAvisynth.UseShellExecute = false;
				if (debug)
				{
					infoAvisynth.RedirectStandardError = true;
					infoAvisynth.RedirectStandardOutput = true;
				}
				// Output and error are read the same way as for RedEye.exe.
				Process processAvisynth = Process.Start(infoAvisynth);
				processId = processAvisynth.Id;

				if (debug)
				{
					var outputRead = processAvisynth.StandardOutput.ReadToEndAsync();
					debugMessage = DateTime.Now + " - Any Errors" + (processAvisynth.StandardError == null ? "" : processAvisynth.StandardError.ReadToEnd()) + "-" + outputRead.Result + Environment.NewLine;
					File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);
				}

				processAvisynth.WaitForExit();
				processId = -1;

				// For temp/photoresized.bmp the result is read from
				// temp/photoresized.bmp000000.bmp; if it is missing, the FileStream throws and the
				// outer catch shows the message.
				var fileBitmap = imagetofilter + "000000.bmp";

				if (debug)
				{
					debugMessage = DateTime.Now + " - Save final file" + Environment.NewLine;
					File.AppendAllText(parentDirectoryTool + separator + "debug.txt", debugMessage);
				}

				// Get final file
				FileStream fileBitmapStream = new FileStream(fileBitmap, FileMode.Open, FileAccess.Read);
				// A copy, so the stream can be closed and the file deleted.
				filteredSecondImage = new Bitmap(Image.FromStream(fileBitmapStream));
				fileBitmapStream.Close();

				// Marks version 2 as ready; ResetBtn_Click clears it again.
				secondApply = true;

				// BeginInvoke queues the label change on the UI thread and returns at once, so the
				// temp files may go before the label updates; the bitmap has already been copied
				// by then.
				this.BeginInvoke(new MethodInvoker(() =>
				{
					if (radioButtonIta.Checked)
					{
						label8.Text = "VERSIONE 1 : se la foto è sfocata (può accadere con alcune foto di natura), clicca sul bottone accanto";
					}
					else
					{
						label8.Text = "VERSION 1: if photo is brurry (it can happen with some nature photos), click on the button next to it";
					}
					pictureBoxChange.Visible = true;
				}));

				// delete temp file
				try
				{
					// Failed deletes are ignored and the files stay in the temp folder, and
					// debug.txt is never deleted here.
					File.Delete(todelete);
					File.Delete(fileBitmap);
					if (redEyesApplied)
					{
						// imagetofilter points at the red-eye file only when redEyesApplied is
						// set, so the resized file is never deleted twice.
						File.Delete(imagetofilter);
					}
				}
				catch (Exception exp)
				{

				}
			}
			catch (Exception exc)
			{

				// The cursor reset is queued on the UI thread, while the global wait cursor is
				// switched off directly.
				this.BeginInvoke(new MethodInvoker(() =>
				{
					Cursor.Current = Cursors.Default;
				}));
				Application.UseWaitCursor = false;
				// An aborted worker raises an exception with this message, and it is not shown to
				// the user.
				if (exc.Message != "Thread was being aborted.")
				{
					if (radioButtonIta.Checked)
						xDialog.MsgBox.Show("Errore durante l'elaborazione dell'immagine." + exc.Message, "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
					else
						xDialog.MsgBox.Show("Error while processing image." + exc.Message, "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
				}
			}
		}
	}

	private void ApplyBtn_Click(object sender, EventArgs e)
	{
		// Apply only starts the background worker.
		ApplyCode();
	}

	/// <summary>
	/// Aborts and drops any busy run, then starts a new worker so one apply runs at a time; each
	/// worker instance gets its DoWork and RunWorkerCompleted handlers once.
	/// </summary>
	private void ApplyCode()
	{
		if (!string.IsNullOrWhiteSpace(openFile.FileName))
		{


			// An idle earlier worker is not disposed here, only replaced by the new one.
			if (backgroundWorker2 != null && backgroundWorker2.IsBusy)
			{
				backgroundWorker2.Abort();
				backgroundWorker2.Dispose();
				backgroundWorker2 = null;
			}

			backgroundWorker2 = new AbortableBackgroundWorker();
			backgroundWorker2.WorkerSupportsCancellation = true;
			backgroundWorker2.DoWork += backgroundWorker2_DoWork;
			backgroundWorker2.RunWorkerCompleted += backgroundWorker2_RunWorkerCompleted;
			backgroundWorker2.RunWorkerAsync();
		}
		else
		{
			// Messages follow the language chosen by radioButtonIta, as they do in every handler
			// here.
			if (radioButtonIta.Checked)
				xDialog.MsgBox.Show("Seleziona un'immmagine", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
			else
				xDialog.MsgBox.Show("Select an image", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
		}
	}

	/// <summary>
	/// Removes the crop overlay, reloads the photo with only its stored orientation applied,
	/// records where it sits in the picture box, and then restores every control and state field to
	/// its default.
	/// </summary>
	private void ResetBtn_Click(object sender, EventArgs e)
	{
		removeCrop();
		if (radioButtonIta.Checked)
			cButtonCrop.Text = "Croppa";
		else
			cButtonCrop.Text = "Crop";
		if (!string.IsNullOrWhiteSpace(openFile.FileName))
		{
			FileStream originalImageStream = new FileStream(openFile.FileName, FileMode.Open, FileAccess.Read);
			Image originalImage = Image.FromStream(originalImageStream);

			var orientationId = 274;
			var orientation = originalImage.PropertyItems.Select(x => x).FirstOrDefault(x => x.Id == orientationId);

			if (orientation != null && orientation.Value != null && orientation.Value.Count() > 0)
			{
				if (orientation.Value[0] == 2)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX); // Top-right
				if (orientation.Value[0] == 3)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone); // Bottom-right  
				if (orientation.Value[0] == 4)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX); // Bottom-left  
				if (orientation.Value[0] == 5)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipX); // Left-top
				if (orientation.Value[0] == 6)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone); // Right-top  
				if (orientation.Value[0] == 7)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipX); // Right-bottom 
				if (orientation.Value[0] == 8)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone); // Left-bottom
			}
			// The old image is disposed before it is replaced; it may be filteredImage, which is
			// set to null further down so the disposed object is not used again.
			if (pictureBox1.Image != null)
				pictureBox1.Image.Dispose();
			// A copy, so the stream can be closed below.
			pictureBox1.Image = new Bitmap(originalImage);

			// GetImageRectangle gives where the zoomed image
			// sits, which XR1..HR1 store for later use.
			System.Drawing.Rectangle r = GetImageRectangle();

			XR1 = r.X;
			YR1 = r.Y;
			WR1 = r.Width;
			HR1 = r.Height;

			originalImage.Dispose();
			originalImageStream.Close();
		}

		// Checking one radio button unchecks the others in its group, so these lines pick the
		// default option in each group.
		radioButtonDefault.Checked = true;
		radioButtonLow.Checked = true;
		radioButtonShadowLow.Checked = true;
		radioButtonLightLow.Checked = true;
		radioButtonSharp2.Checked = true;
		equalizeHDR.Checked = true;
		redeyecheckbox.Checked = false;
		checkBoxDeblur.Checked = false;
		autolevel.Checked = true;
		manualChk.Checked = true;
		denoisecheck.Checked = true;
		sharpchk.Checked = true;
		checkBoxgamma.Checked = false;
		checkBoxHighlight.Checked = false;

		radioButtonAutolevels1.Checked = true;

		// Saturation here resets to 0.98, while button2 sets it to 1.0.
		huenumericUpDown.Value = 0.0M;
		satnumericUpDown.Value = 0.98M;
		brightnumericUpDown.Value = -2.0M;
		contUpDown.Value = 1.0M;
		numericUpDownShadow.Value = 0.5M;
		numericUpDownAutoLevel.Value = 1.0M;
		panel2.Enabled = true;
		panel12.Enabled = true;
		panel3.Enabled = true;
		panel4.Enabled = false;
		panel11.Enabled = true;

		numericUpDownRedEyes.Value = 1.9M;
		numericUpDownHighLight.Value = 75;
		numericUpDownHighlight2.Value = 265;
		numericUpDownDeblur.Value = 12M;
		radioButtonDeblurMedium.Checked = true;
		panel13.Enabled = false;


		numericUpDownShadow.Enabled = true;

		label5.Text = "";
		label8.Text = "";
		pictureBoxChange.Visible = false;
		pictureBoxMouse.Visible = false;
		// isApply false blocks saving until the next apply; actual goes back to "first".
		isApply = false;
		actual = "first";
		secondApply = false;
		filteredImage = null;
		filteredSecondImage = null;
		// Zeroing rotation and flips means the next apply and GetResolution use the stored
		// orientation only.
		rotation = 0;
		flipx = 0;
		flipy = 0;
	}

	private void panel1_Paint(object sender, PaintEventArgs e)
	{

	}

	private void numericUpDown1_ValueChanged(object sender, EventArgs e)
	{

	}

	private void numericUpDown1_ValueChanged_1(object sender, EventArgs e)
	{

	}

	private void manualChk_CheckedChanged(object sender, EventArgs e)
	{
		// panel1 is enabled only while manual adjustment is checked.
		if (manualChk.Checked)
			panel1.Enabled = true;
		else
			panel1.Enabled = false;
	}

	private void button1_Click(object sender, EventArgs e)
	{
		// button1 to button4 each put a single value back to its neutral setting.
		huenumericUpDown.Value = 0.0M;
	}

	private void button2_Click(object sender, EventArgs e)
	{
		satnumericUpDown.Value = 1.0M;
	}

	private void button3_Click(object sender, EventArgs e)
	{
		brightnumericUpDown.Value = 0.0M;
	}

	private void button4_Click(object sender, EventArgs e)
	{
		contUpDown.Value = 1.0M;
	}

	/// <summary>
	/// Opens the photo again, turns it exactly as SecondApply does, and rounds each side up to
	/// even; for example 3001x2000 turned by 90 becomes 2000x3001 and then 2000x3002. No photo or
	/// any failure gives 0x0.
	/// </summary>
	public Size GetResolution()
	{
		try
		{
			if (!string.IsNullOrWhiteSpace(openFile.FileName))
			{
				using FileStream originalImageStream = new FileStream(openFile.FileName, FileMode.Open, FileAccess.Read);
				using Image originalImage = Image.FromStream(originalImageStream);

				// The same orientation, rotation and flip chain as SecondApply, so the size
				// matches what the save works on.
				var orientationId = 274;
				var orientation = originalImage.PropertyItems.Select(x => x).FirstOrDefault(x => x.Id == orientationId);

				if (orientation != null && orientation.Value != null && orientation.Value.Count() > 0)
				{
					if (orientation.Value[0] == 2)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX); // Top-right
					if (orientation.Value[0] == 3)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone); // Bottom-right  
					if (orientation.Value[0] == 4)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX); // Bottom-left  
					if (orientation.Value[0] == 5)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipX); // Left-top
					if (orientation.Value[0] == 6)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone); // Right-top  
					if (orientation.Value[0] == 7)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipX); // Right-bottom 
					if (orientation.Value[0] == 8)
						originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone); // Left-bottom
				}

				if (rotation == 90)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
				else if (rotation == 180)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
				else if (rotation == 270)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);

				if (flipx == 180)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
				if (flipy == 180)
					originalImage.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);

				var width = originalImage.Width;
				if (width % 2 != 0)
					width++;
				var height = originalImage.Height;
				if (height % 2 != 0)
					height++;
				return new Size(width, height);
			}
			else
				return new Size(0, 0);
		}
		catch (Exception e)
		{
			return new Size(0, 0);
		}
	}

	/// <summary>
	/// Saving needs a loaded photo and a finished apply (isApply), and otherwise shows a message.
	/// </summary>
	private void saveBtn_Click(object sender, EventArgs e)
	{
		if (!string.IsNullOrWhiteSpace(openFile.FileName))
		{
			if (isApply)
			{
				SaveFileDialogWithEncoding saveFileDialog1 = new();
				if (radioButtonIta.Checked)
				{
					// The default name drops "_fromraw" and adds "_migliora" or "_enhance", so
					// photo_fromraw.jpg is offered as photo_enhance.
					saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(openFile.FileName).Replace("_fromraw", "") + "_migliora";
					saveFileDialog1.DefaultExt = "jpg";
					saveFileDialog1.Filter = "Immagine Jpeg|*.jpg|Immagine Png|*.png|Immagine Bmp|*.bmp";

				}
				else
				{
					saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(openFile.FileName).Replace("_fromraw", "") + "_enhance";
					saveFileDialog1.DefaultExt = "jpg";
					saveFileDialog1.Filter = "Jpeg Image|*.jpg|Png Image|*.png|Bitmap Image|*.bmp";
				}
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					SaveInfo saveInfo = new SaveInfo();
					saveInfo.Filename = saveFileDialog1.FileName;
					// The chosen encoding value is passed on as an int in Jpegquality.
					saveInfo.Jpegquality = (int)saveFileDialog1.EncodingType;
					// The size decides which side the dialog's Width and Height values apply to.
					var size = GetResolution();

					var width = size.Width;
					var height = size.Height;

					// aspectLarge is the longer side and aspectShort the shorter; in a square both
					// match width and height.
					int aspectLarge = width;
					int aspectShort = height;
					if (height > width)
					{
						aspectLarge = height;
						aspectShort = width;
					}
					// A value from 1 to 11 for the short side is raised to 12. For 4000x3000, a
					// width of 8 with height 0 skips these first two tests and gets 12 in the
					// Height == 0 branch.
					if (aspectShort == width && saveFileDialog1.Width < 12 && saveFileDialog1.Width > 0)
					{
						saveInfo.Resize = true;
						saveInfo.ResizeFactor = 12;
						saveInfo.Mode = "width";
					}
					else if (aspectShort == height && saveFileDialog1.Height < 12 && saveFileDialog1.Height > 0)
					{
						saveInfo.Resize = true;
						saveInfo.ResizeFactor = 12;
						saveInfo.Mode = "height";
					}
					// if only one halt (use resize inside image size automatically)
					else if (saveFileDialog1.Width == 0 && saveFileDialog1.Height > 0)
					{
						if (saveFileDialog1.Height > 12)
						{
							if (saveFileDialog1.Height >= height)
							{
								saveInfo.Resize = false;
								saveInfo.ResizeFactor = 0;
							}
							else
							{
								saveInfo.Resize = true;
								saveInfo.ResizeFactor = saveFileDialog1.Height;
								saveInfo.Mode = "height";
							}
						}
						else
						{
							saveInfo.Resize = true;
							saveInfo.ResizeFactor = 12;
							saveInfo.Mode = "height";
						}
					}
					else if (saveFileDialog1.Height == 0 && saveFileDialog1.Width > 0)
					{
						if (saveFileDialog1.Width > 12)
						{
							if (saveFileDialog1.Width >= width)
							{
								saveInfo.Resize = false;
								saveInfo.ResizeFactor = 0;
							}
							else
							{
								saveInfo.Resize = true;
								saveInfo.ResizeFactor = saveFileDialog1.Width;
								saveInfo.Mode = "width";
							}
						}
						else
						{
							saveInfo.Resize = true;
							saveInfo.ResizeFactor = 12;
							saveInfo.Mode = "width";
						}
					}
					else if (aspectLarge == width && saveFileDialog1.Width < width && saveFileDialog1.Width > 0)
					{
						saveInfo.Resize = true;
						saveInfo.ResizeFactor = saveFileDialog1.Width;
						saveInfo.Mode = "width";
					}
					else if (aspectLarge == height && saveFileDialog1.Height < height && saveFileDialog1.Height > 0)
					{
						saveInfo.Resize = true;
						saveInfo.ResizeFactor = saveFileDialog1.Height;
						saveInfo.Mode = "height";
					}
					else
					{
						saveInfo.Resize = false;
						saveInfo.ResizeFactor = 0;
					}

					// Same restart pattern as ApplyCode, with saveInfo passed to DoWork as its
					// argument.
					if (backgroundWorker3 != null && backgroundWorker3.IsBusy)
					{
						backgroundWorker3.Abort();
						backgroundWorker3.Dispose();
						backgroundWorker3 = null;
					}

					backgroundWorker3 = new AbortableBackgroundWorker();
					backgroundWorker3.WorkerSupportsCancellation = true;
					backgroundWorker3.DoWork += backgroundWorker3_DoWork;
					backgroundWorker3.RunWorkerCompleted += backgroundWorker3_RunWorkerCompleted;
					backgroundWorker3.RunWorkerAsync(saveInfo);
				}
			}
			else
			{
				if (radioButtonIta.Checked)
					xDialog.MsgBox.Show("Premi su Applica prima di salvare l'immagine", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
				else
					xDialog.MsgBox.Show("Press Apply before saving the image", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
			}
		}
		else
		{
			if (radioButtonIta.Checked)
				xDialog.MsgBox.Show("Non è stata selezionata nessuna immagine", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
			else
				xDialog.MsgBox.Show("No image was selected", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
		}
	}



	private void contUpDown_ValueChanged(object sender, EventArgs e)
	{

	}

	private void label5_Click(object sender, EventArgs e)
	{

	}

	private void label7_Click(object sender, EventArgs e)
	{

	}

	private void denoisecheck_CheckedChanged(object sender, EventArgs e)
	{

	}

	private void button5_Click(object sender, EventArgs e)
	{
		try
		{
			// Reads the instructions file for the chosen language from the Istruction folder next
			// to the executable and writes a copy into the temp folder.
			var separator = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["Separator"]) ? "/" : System.Configuration.ConfigurationManager.AppSettings["Separator"].Trim();
			string textToWrite = "";
			if (radioButtonIta.Checked)
				textToWrite = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Istruction") + separator + "istruzioni.txt");
			else
				textToWrite = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Istruction") + separator + "istruzions.txt");

			// get main directory of tool
			string app_path = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + separator + "TorvaVikTemp";
			string parentDirectoryTool = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? app_path : ConfigurationManager.AppSettings["TempPath"].Trim();
			if (radioButtonIta.Checked)
			{
				File.WriteAllText(parentDirectoryTool + separator + "leggimi.txt", textToWrite);
				// Process.Start with a file path hands the copy to whatever opens that file type.
				Process.Start(parentDirectoryTool + separator + "leggimi.txt");
			}
			else
			{
				File.WriteAllText(parentDirectoryTool + separator + "readme.txt", textToWrite);
				Process.Start(parentDirectoryTool + separator + "readme.txt");
			}
		}
		catch (Exception exp)
		{
			if (radioButtonIta.Checked)
				xDialog.MsgBox.Show("Errore durante l'apertura delle istruzioni.", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
			else
				xDialog.MsgBox.Show("Error opening instructions.", "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
		}
	}

	async void FadeIn(Form form, int interval = 80)
	{
		//Object is not fully invisible. Fade it in
		while (form.Opacity < 1.0)
		{
			// Each step waits interval ms and adds 0.05, so a fade from 0 takes about 20 steps,
			// about 1.6 s at 80 ms; the await resumes on the caller's context, so when started on
			// the UI thread each step runs there.
			await Task.Delay(interval);
			form.Opacity += 0.05;
		}
		// Rounding can leave Opacity just short of 1 after the loop, so it is set exactly.
		form.Opacity = 1; //make fully visible      
	}

	//Fade out
	async void FadeOut(Form form, int interval = 80)
	{
		//Object is fully visible. Fade it out
		while (form.Opacity > 0.0)
		{
			await Task.Delay(interval);
			// Form clamps Opacity at 0, so the loop ends once it gets there.
			form.Opacity -= 0.05;
		}
		form.Opacity = 0; //make fully invisible      
	}

	/// <summary>
	/// The crop overlay on pictureBox1, or null when none is shown; cButtonCrop_Click toggles it.
	/// </summary>
	public Cropper.CropRectangle rect;
	/// <summary>
	/// XR1..HR1 hold the image rectangle inside pictureBox1 as recorded by ResetBtn_Click.
	/// </summary>
	private int XR1;
	private int YR1;
	private int WR1;
	private int HR1;
	/// <summary>
	/// Set by FirstApply, cleared by reset, and required before saving.
	/// </summary>
	private bool isApply;
	private string actual = "first";
	private bool secondApply;
	/// <summary>
	/// Version 1 and version 2 bitmaps, each a copy independent of its file; KeepImagesTurnable
	/// replaces both.
	/// </summary>
	private Image filteredImage;
	private Image filteredSecondImage;
	/// <summary>
	/// Degrees of user rotation; only 90, 180 and 270 are applied.
	/// </summary>
	private int rotation;
	/// <summary>
	/// A value of 180 means the flip is on; any other value means off.
	/// </summary>
	private int flipx;
	private int flipy;
	/// <summary>
	/// Id of the external tool now running, or -1 when none is.
	/// </summary>
	private int processId = -1;
	/// <summary>
	/// Worker for applying (2) and for saving (3); each is replaced by a new one on every start.
	/// </summary>
	private AbortableBackgroundWorker backgroundWorker2;
	private AbortableBackgroundWorker backgroundWorker3;
	public bool ProcUrl;
	// Set by Open Url for its drop: its "Process directly" box, in place of the proc setting.
	internal bool? ProcDrop;
	private bool ProcFile;

	public Form1()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Version 1 of the preview: the library's Filter runs the whole pipeline on the same
	/// 1400-pixel working copy SecondApply uses, into a BMP in the temp folder.
	/// </summary>
	private bool FirstApply()
	{
		try
		{
			// The cursor change is queued on the UI thread, while UseWaitCursor is set directly.
			this.BeginInvoke(new MethodInvoker(() =>
			{
				Cursor.Current = Cursors.WaitCursor;
			}));
			Application.UseWaitCursor = true;

			string separator = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Separator"]) ? "/" : ConfigurationManager.AppSettings["Separator"].Trim();
			string app_path = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + separator + "TorvaVikTemp";
			string parentDirectoryTool = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? app_path : ConfigurationManager.AppSettings["TempPath"].Trim();
			bool denoisePro = false;
			// Missing or unreadable settings leave denoisePro false and deblurPro 0.
			bool.TryParse(ConfigurationManager.AppSettings["denoisePro"], out denoisePro);
			int deblurPro = 0;
			int.TryParse(ConfigurationManager.AppSettings["deblurPro"], out deblurPro);

			// Sharpness is 2 for medium, 3 for high and 1 otherwise.
			int sharpv = radioButtonMedium.Checked ? 2 : radioButtonHigh.Checked ? 3 : 1;
			int autolevelsMode = radioButtonAutolevels2.Checked ? 2 : radioButtonAutolevels3.Checked ? 3 : radioButtonAutolevels4.Checked ? 4 : 1;

			// Filter writes "<output>_vers1.bmp"; EXIF orientation, rotation and flips go before the resize.
			string firstFile = parentDirectoryTool + separator + Path.GetFileNameWithoutExtension(openFile.FileName) + "first";
			// Every value is passed by position, with the same 1400 working size as SecondApply
			// and the user's rotation and flips included.
			Torvavik.Torvavik.Filter(openFile.FileName, firstFile + ".bmp", 1, rotation, true, 1400, denoisecheck.Checked, redeyecheckbox.Checked, (double)numericUpDownRedEyes.Value,
				equalizeHDR.Checked, (double)numericUpDownShadow.Value, autolevel.Checked, (double)numericUpDownAutoLevel.Value, sharpchk.Checked, sharpv, manualChk.Checked,
				(double)huenumericUpDown.Value, (double)satnumericUpDown.Value, (double)brightnumericUpDown.Value, (double)contUpDown.Value, checkBoxgamma.Checked, checkBoxHighlight.Checked,
				(int)numericUpDownHighLight.Value, (int)numericUpDownHighlight2.Value, autolevelsMode, radioButtonSharp1.Checked ? 1 : 2, checkBoxDeblur.Checked, (int)numericUpDownDeblur.Value, 80,
				true, flipx, flipy, 0, 0, 0, 0, 94, "", "", denoisePro, deblurPro);

			// A missing output file throws here, and the catch below then returns false.
			using (FileStream firstStream = new FileStream(firstFile + "_vers1.bmp", FileMode.Open, FileAccess.Read))
			{
				// A copy, so the file can be deleted.
				filteredImage = new Bitmap(Image.FromStream(firstStream));
			}

			// Enables saving and marks version 1 as the current one.
			isApply = true;
			actual = "first";

			this.BeginInvoke(new MethodInvoker(() =>
			{
				if (radioButtonIta.Checked)
				{
					label5.Text = "Il risultato della foto salvata potrebbe essere migliore dell'anteprima mostrata. Tieni premuto il mouse sulla foto per vedere la foto originale e lascialo per quella filtrata";
				}
				else
				{
					label5.Text = "Saved photo result could be better of shown preview. Hold down mouse on the photo to see the original photo and leave it for the filtered one";
				}
			}));

			try
			{
				// Only the _vers1 output is removed, and a failed delete is ignored.
				File.Delete(firstFile + "_vers1.bmp");
			}
			catch (Exception exp)
			{

			}
			return true;
		}
		catch (Exception exc)
		{
			this.BeginInvoke(new MethodInvoker(() =>
			{
				Cursor.Current = Cursors.Default;
			}));
			Application.UseWaitCursor = false;
			// The message is also suppressed when backgroundWorker2 reports that it was aborted.
			if (exc.Message != "Thread was being aborted." && (backgroundWorker2 == null || !backgroundWorker2.Aborted))
			{
				if (radioButtonIta.Checked)
					xDialog.MsgBox.Show("Errore durante l'elaborazione dell'immagine." + exc.Message, "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
				else
					xDialog.MsgBox.Show("Error while processing image." + exc.Message, "", xDialog.MsgBox.Buttons.OK, xDialog.MsgBox.Icon.None, xDialog.MsgBox.AnimateStyle.FadeIn);
			}
			return false;
		}
	}

	/// <summary>
	/// "default" caps the longer side at size, "width" and "height" scale that side to size; the
	/// result is always padded to even dimensions.
	/// </summary>
	private Image ImageResizer(Image image, int size, string mode)
	{
		// In default mode the longer side decides: 3000x4000 uses height, and 4000x3000 uses
		// width.
		bool byHeight = mode == "height" || (mode == "default" && image.Height > image.Width);
		Image resized = image;
		// Default mode only shrinks; "width" and "height" always rebuild to size, even if that
		// enlarges the image.
		if (mode != "default" || (byHeight ? image.Height : image.Width) > size)
		{
			// ImageBuilder gets only one side, so the other side scales with it and the aspect
			// ratio is kept.
			resized = global::ImageResizer.ImageBuilder.Current.Build(image, new ResizeSettings((byHeight ? "height=" : "width=") + size));
		}
		int width = resized.Width;
		if (width % 2 != 0)
			width++;
		int height = resized.Height;
		if (height % 2 != 0)
			height++;
		// An odd side is drawn stretched by one pixel into the even size, not padded with a blank
		// row or column; a 1400x933 image comes out as 1400x934.
		Bitmap evenImage = new Bitmap(width, height);
		using (Graphics graphics = Graphics.FromImage(evenImage))
		{
			graphics.DrawImage(resized, 0, 0, width, height);
		}
		return evenImage;
	}

	public int MyRound(double value)
	{
		// Halves round away from zero, so 2.5 gives 3 and -2.5 gives -3, where Math.Round's
		// default would give 2.
		return (int)Math.Round(value, MidpointRounding.AwayFromZero);
	}

	private void removeCrop()
	{
		if (rect != null)
		{
			// Detaches the overlay from the picture box before dropping it, so a later crop click
			// makes a new one.
			rect.Detach();
			rect = null;
		}
	}

	private void CopyRegionIntoImage(Bitmap srcBitmap, Rectangle srcRegion, ref Bitmap destBitmap, Rectangle destRegion)
	{
		using (Graphics graphics = Graphics.FromImage(destBitmap))
		{
			// If the two rectangles differ in size, the source region is scaled to fill the
			// destination.
			graphics.DrawImage(srcBitmap, destRegion, srcRegion, GraphicsUnit.Pixel);
		}
	}

	/// <summary>
	/// Where the image sits in pictureBox1 under SizeMode.Zoom (scaled to fit, centred), as
	/// PictureBox computes it; Mono's PictureBox has no ImageRectangle to read.
	/// </summary>
	public Rectangle GetImageRectangle()
	{
		Rectangle client = pictureBox1.ClientRectangle;
		Image image = pictureBox1.Image;
		// With no image, or an image with a zero side, the whole client area is returned.
		if (image == null || image.Width == 0 || image.Height == 0)
		{
			return client;
		}
		// The smaller ratio makes the image fit both ways: a 1200x1200 image in an 800x600 client
		// gets scale 0.5, size 600x600, at (100, 0).
		float scale = Math.Min((float)client.Width / image.Width, (float)client.Height / image.Height);
		int width = (int)(image.Width * scale);
		int height = (int)(image.Height * scale);
		return new Rectangle((client.Width - width) / 2, (client.Height - height) / 2, width, height);
	}

	/// <summary>
	/// libgdiplus crashes turning a 24-bit image that has been drawn and does not flip a 32-bit
	/// one, so the shown image and the two versions are turned as fresh 24-bit copies, keeping
	/// which one is shown.
	/// </summary>
	private void KeepImagesTurnable()
	{
		// Records by reference which version is shown before the fields are replaced.
		bool first = pictureBox1.Image == filteredImage;
		bool second = pictureBox1.Image == filteredSecondImage;
		// The cast assumes every image here is a Bitmap; null stays null.
		Func<Image, Image> fresh = image => image == null ? null : ((Bitmap)image).Clone(new Rectangle(Point.Empty, image.Size), PixelFormat.Format24bppRgb);
		filteredImage = fresh(filteredImage);
		filteredSecondImage = fresh(filteredSecondImage);
		// The shown version stays shown as its new copy, and any other image is replaced by its
		// own fresh copy.
		pictureBox1.Image = first ? filteredImage : second ? filteredSecondImage : fresh(pictureBox1.Image);
	}

	private void backgroundWorker3_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		// Save completion runs the same handler as apply completion.
		backgroundWorker2_RunWorkerCompleted(sender, e);
	}

	private void cButtonCrop_Click(object sender, EventArgs e)
	{
		if (rect == null)
		{
			Rectangle image = GetImageRectangle();
			// The first crop box is half the image rectangle and centred in it: for (100, 0, 600,
			// 600) it is (250, 150, 300, 300).
			rect = new Cropper.CropRectangle(pictureBox1, new Rectangle(image.X + image.Width / 4, image.Y + image.Height / 4, image.Width / 2, image.Height / 2));
		}
		else
		{
			removeCrop();
		}
		// changeLanguage runs after each toggle, whether the overlay was added or removed.
		changeLanguage();
	}
}
