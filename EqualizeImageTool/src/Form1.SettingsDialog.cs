/*
 * Opens the settings dialog from Form1. button7_Click allows only one SettingsForm at a time and
 * locates a settings file under the configured TempPath, or under a Documents fallback. The file's
 * first line holds semicolon-separated key=value pairs, and a file with default values is created
 * when none exists. When the file exists, its line is parsed into locals that start at those same
 * defaults, and the values are copied into the dialog's check boxes, radio buttons and
 * NumericUpDown controls, found by name. Italian or English captions and tooltips are then applied
 * according to Form1's radioButtonIta, and the dialog is shown modally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Data;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing.Drawing2D;
using System.Globalization;
using global::TitleBarControl;
using ImageResizer;

namespace EqualizeImageTool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Does nothing when a form named SettingsForm is already open. Otherwise it builds the
        /// dialog, loads the saved values into it when a readable settings file exists, sets the
        /// captions for the chosen language and shows it. Nothing is read back from the dialog
        /// after it closes.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            // Application.OpenForms is looked up by the form's Name, so this blocks a second
            // instance. The using declaration that follows disposes the dialog when this if block
            // ends, which happens after ShowDialog returns.
            if (Application.OpenForms["SettingsForm"] == null)
            {
                using SettingsForm set = new SettingsForm();
                // The separator joins every path below. When the Separator app setting is missing
                // or blank it falls back to "/", which Windows path APIs accept as a directory
                // separator. A configured value is trimmed first, so " \ " becomes "\".
                string sep = string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["Separator"]) ? "/" : System.Configuration.ConfigurationManager.AppSettings["Separator"].Trim();

                // The default folder is "TorvaVikTemp" under the user's Personal (Documents)
                // folder. It is used only when no TempPath is configured.
                string def = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + sep + "TorvaVikTemp";
                // A configured TempPath is trimmed and used as given. The folder must already
                // exist, since StreamWriter creates the file but not missing directories.
                string tempPath = (string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["TempPath"]) ? def : System.Configuration.ConfigurationManager.AppSettings["TempPath"].Trim());
                // A missing file gets the default line written. In this branch the controls are
                // not filled from values and keep whatever state SettingsForm gives them, while
                // the captions and tooltips below are still applied.
                if (!File.Exists(tempPath + sep + "TorvavikSettingsDefinitiveVersion.ini"))
                {
                    // Passing false to StreamWriter overwrites rather than appends, so the file
                    // always ends up holding this single line. Key order does not matter to the
                    // reader below, which searches by key.
                    using (StreamWriter writertxt = new StreamWriter(tempPath + sep + "TorvavikSettingsDefinitiveVersion.ini", false))
                    {
                        // These defaults match the starting values of the locals declared further
                        // down, so a key absent from the file reads the same as its default entry.
                        // Flags use 1 for on and 0 for off. jpeg is a quality number, and
                        // resizeWidthFolder is the size for the larger dimension according to the
                        // dialog caption. version selects 1, 2 or 3.
                        string defaultLine = "original=1"
                        + ";"
                        + "denoise=0"
                        + ";"
                        + "level_shadows=1"
                        + ";"
                        + "denoise_level_shadows=0"
                        + ";"
                        + "denoise_level_shadows_lowsharp=1"
                        + ";"
                        + "denoise_level_shadows_highsharp=0"
                        + ";"
                        + "light_level_shadows=1"
                        + ";"
                        + "light_denoise_level_shadows=0"
                        + ";"
                        + "light_denoise_level_shadows_lowsharp=1"
                        + ";"
                        + "light_denoise_level_shadows_highsharp=0"
                        + ";"
                        + "denoise_level_redeye_lowsharp=1"
                        + ";"
                        + "denoise_level_redeye_highsharp=0"
                        + ";"
                        + "light_denoise_level_redeye_lowsharp=1"
                        + ";"
                        + "light_denoise_level_redeye_highsharp=0"
                        + ";"
                        + "level_shadows_lowsharp=0"
                        + ";"
                        + "light_level_shadows_lowsharp=0"
                        + ";"
                        + "version=3"
                        + ";"
                        + "format=jpg"
                        + ";"
                        + "jpeg=94"
                        + ";"
                        + "proc=1"
                        + ";"
                        + "resizeFolder=0"
                        + ";"
                        + "resizeWidthFolder=2400";
                        // WriteLine appends a line terminator, so a later ReadLine returns exactly
                        // this string without it.
                        writertxt.WriteLine(defaultLine);
                    }
                }
                else
                {
                    // Stays null when the first line cannot be read, and that null value triggers
                    // the rewrite below.
                    List<string> setts = null;
                    // The reader's using block ends before the possible rewrite below, so the file
                    // is no longer held open by the reader when the StreamWriter opens it.
                    using (StreamReader readertxt = new StreamReader(tempPath + sep + "TorvavikSettingsDefinitiveVersion.ini"))
                    {
                        try
                        {
                            // Only the first line is used. On an empty file ReadLine returns null
                            // and Split throws NullReferenceException; the empty catch swallows
                            // it, so setts stays null. A line with no semicolons gives a
                            // one-element list.
                            setts = readertxt.ReadLine().Split(';').ToList();
                        }
                        catch (Exception)
                        { }
                    }
                    // Recovery for an empty or unreadable first line. The defaults are written
                    // over the file and also parsed into setts, so the lookups below always have a
                    // list to search.
                    if (setts == null)
                    {
                        using (StreamWriter writertxt = new StreamWriter(tempPath + sep + "TorvavikSettingsDefinitiveVersion.ini", false))
                        {
                            string defaultLine = "original=1"
                            + ";"
                            + "denoise=0"
                            + ";"
                            + "level_shadows=1"
                            + ";"
                            + "denoise_level_shadows=0"
                            + ";"
                            + "denoise_level_shadows_lowsharp=1"
                            + ";"
                            + "denoise_level_shadows_highsharp=0"
                            + ";"
                            + "light_level_shadows=1"
                            + ";"
                            + "light_denoise_level_shadows=0"
                            + ";"
                            + "light_denoise_level_shadows_lowsharp=1"
                            + ";"
                            + "light_denoise_level_shadows_highsharp=0"
                            + ";"
                            + "denoise_level_redeye_lowsharp=1"
                            + ";"
                            + "denoise_level_redeye_highsharp=0"
                            + ";"
                            + "light_denoise_level_redeye_lowsharp=1"
                            + ";"
                            + "light_denoise_level_redeye_highsharp=0"
                            + ";"
                            + "level_shadows_lowsharp=0"
                            + ";"
                            + "light_level_shadows_lowsharp=0"
                            + ";"
                            + "version=3"
                            + ";"
                            + "format=jpg"
                            + ";"
                            + "jpeg=94"
                            + ";"
                            + "proc=1"
                            + ";"
                            + "resizeFolder=0"
                            + ";"
                            + "resizeWidthFolder=2400";
                            writertxt.WriteLine(defaultLine);
                            // Parses the same string that was just written, so the values loaded
                            // below equal the starting values of the locals.
                            setts = defaultLine.Split(';').ToList();
                        }
                    }
                    // Each local starts at the value its key has in the default line. The checks
                    // below only ever move a flag away from its default, so an absent key, a
                    // misspelt key or an unexpected value such as "yes" leaves the default in
                    // place.
                    string denoise = "0";
                    string original = "1";
                    string denoiselvlshadows = "0";
                    string levlshadows = "1";
                    string denoiselvlshadowslowsharp = "1";
                    string levlshadowslowsharp = "0";
                    string denoiselvlshadowshighsharp = "0";
                    string denoiselvlredeyelowsharp = "1";
                    string denoiselvlredeyehighsharp = "0";
                    string lightlevlshadows = "1";
                    string lightlevlshadowslowsharp = "0";
                    string lightdenoiselvlshadows = "0";
                    string lightdenoiselvlshadowslowsharp = "1";
                    string lightdenoiselvlredeyelowsharp = "1";
                    string lightdenoiselvlshadowshighsharp = "0";
                    string lightdenoiselvlredeyehighsharp = "0";
                    // Numeric and text settings keep these values when their key is missing or its
                    // value is rejected by the parsing below.
                    int jpgCompression = 94;
                    string outputimage = "jpg";
                    string process = "1";
                    string resize = "0";
                    int width = 2400;
                    string vers = "3";
                    // Pattern for every flag check: an entry matches only if the text before the
                    // first '=' equals the key and the text after it equals the non-default value,
                    // both exactly and untrimmed. So " resizeFolder=1" or "resizeFolder=1 " leaves
                    // resize at "0". Because of Count() > 0, a key that appears twice flips if
                    // either entry matches. The && skips index [1] for entries whose key differs.
                    if (setts.Where(x => x.Split('=')[0] == "resizeFolder" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        resize = "1";
                    }
                    // Flags defaulting to 1 test for "0" and flags defaulting to 0 test for "1".
                    // For example, proc=2 still reads as on, because only an exact proc=0 turns it
                    // off.
                    if (setts.Where(x => x.Split('=')[0] == "proc" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        process = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "original" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        original = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "denoise" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        denoise = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "level_shadows" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        levlshadows = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "level_shadows_lowsharp" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        levlshadowslowsharp = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "denoise_level_shadows" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        denoiselvlshadows = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "denoise_level_shadows_lowsharp" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        denoiselvlshadowslowsharp = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "denoise_level_shadows_highsharp" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        denoiselvlshadowshighsharp = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "light_level_shadows" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        lightlevlshadows = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "light_level_shadows_lowsharp" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        lightlevlshadowslowsharp = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "light_denoise_level_shadows" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        lightdenoiselvlshadows = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "light_denoise_level_shadows_lowsharp" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        lightdenoiselvlshadowslowsharp = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "light_denoise_level_shadows_highsharp" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        lightdenoiselvlshadowshighsharp = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "denoise_level_redeye_lowsharp" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        denoiselvlredeyelowsharp = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "denoise_level_redeye_highsharp" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        denoiselvlredeyehighsharp = "1";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "light_denoise_level_redeye_lowsharp" && x.Split('=')[1] == "0").Count() > 0)
                    {
                        lightdenoiselvlredeyelowsharp = "0";
                    }
                    if (setts.Where(x => x.Split('=')[0] == "light_denoise_level_redeye_highsharp" && x.Split('=')[1] == "1").Count() > 0)
                    {
                        lightdenoiselvlredeyehighsharp = "1";
                    }
                    // Unlike the flags, this value is trimmed and filtered to 1, 2 or 3 before
                    // FirstOrDefault, so the first entry with a valid value wins:
                    // "version=7;version=2" yields "2". With no valid entry, version is null and
                    // vers keeps "3".
                    string version = setts.Where(x => x.Split('=')[0] == "version" && (x.Split('=')[1].Trim() == "1" || x.Split('=')[1].Trim() == "2" || x.Split('=')[1].Trim() == "3")).Select(y => y.Split('=')[1].Trim()).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(version))
                    {
                        vers = version.Trim();
                    }
                    // The first entry whose key is exactly jpeg is taken, even when its value is
                    // invalid. A later valid jpeg entry is not consulted.
                    string jpegcomp = setts.Where(x => x.Split('=')[0] == "jpeg").Select(y => y.Split('=')[1].Trim()).FirstOrDefault();
                    // NumberStyles.None accepts digits only. "94" parses, while "-5", "9.5",
                    // "1,000" or a number too large for int fails and leaves 94.
                    if (!string.IsNullOrWhiteSpace(jpegcomp)) { int parsed = 0; if (int.TryParse(jpegcomp.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out parsed)) { jpgCompression = parsed; } }
                    // Compared case-insensitively after trimming, so "PNG" or " Bmp " are
                    // recognised. Any other value, including "jpeg", keeps jpg.
                    string format = setts.Where(x => x.Split('=')[0] == "format").Select(y => y.Split('=')[1].Trim()).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(format))
                    {
                        if (format.Trim().ToLower() == "bmp") { outputimage = "bmp"; }
                        else if (format.Trim().ToLower() == "png")
                        {
                            outputimage = "png";
                        }
                    }
                    string wdt = setts.Where(x => x.Split('=')[0] == "resizeWidthFolder").Select(y => y.Split('=')[1].Trim()).FirstOrDefault();
                    // Same digit-only rule as the jpeg value: "3000" is taken, while "3000px" or
                    // "-1" keeps 2400.
                    if (!string.IsNullOrWhiteSpace(wdt)) { int parsed = 0; if (int.TryParse(wdt.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out parsed)) { width = parsed; } }
                    // Controls are fetched by Name from the form's direct Controls collection, so
                    // a renamed control, or one moved into a container, is not found here. The
                    // variable numbers do not follow the control names: c2 is checkBox6, c3 is
                    // checkBox2, c4 is checkBox5, c5 is checkBox3 and c6 is checkBox4. The
                    // assignments further down pair each variable with its key.
                    CheckBox c1 = (CheckBox)set.Controls["checkBox1"];
                    CheckBox c2 = (CheckBox)set.Controls["checkBox6"];
                    CheckBox c3 = (CheckBox)set.Controls["checkBox2"];
                    CheckBox c4 = (CheckBox)set.Controls["checkBox5"];
                    CheckBox c5 = (CheckBox)set.Controls["checkBox3"];
                    CheckBox c6 = (CheckBox)set.Controls["checkBox4"];
                    CheckBox c7 = (CheckBox)set.Controls["checkBox7"];
                    CheckBox c8 = (CheckBox)set.Controls["checkBox8"];
                    CheckBox c9 = (CheckBox)set.Controls["checkBox9"];
                    CheckBox c10 = (CheckBox)set.Controls["checkBox10"];
                    CheckBox c11 = (CheckBox)set.Controls["checkBox11"];
                    CheckBox c12 = (CheckBox)set.Controls["checkBox12"];
                    CheckBox c13 = (CheckBox)set.Controls["checkBox13"];
                    CheckBox c14 = (CheckBox)set.Controls["checkBox14"];
                    CheckBox c15 = (CheckBox)set.Controls["checkBox15"];
                    CheckBox c16 = (CheckBox)set.Controls["checkBox16"];
                    CheckBox c17 = (CheckBox)set.Controls["checkBox17"];
                    // checkBoxP carries the proc flag. Its tooltip describes it as processing a
                    // photo directly after it is selected.
                    CheckBox chproc = (CheckBox)set.Controls["checkBoxP"];
                    // The version and format radio buttons sit inside panel1 and panel2, so they
                    // are reached through those panels' own Controls collections.
                    RadioButton vers1 = (RadioButton)set.Controls["panel1"].Controls["radioButton1"];
                    RadioButton vers2 = (RadioButton)set.Controls["panel1"].Controls["radioButton2"];
                    RadioButton vers3 = (RadioButton)set.Controls["panel1"].Controls["radioButton3"];
                    // jpgCompr shows the jpeg quality and dim shows the resize size; both receive
                    // the parsed numbers just below.
                    NumericUpDown jpgCompr = (NumericUpDown)set.Controls["numericUpDownJpeg"];
                    NumericUpDown dim = (NumericUpDown)set.Controls["numericUpDown1"];
                    RadioButton jpg = (RadioButton)set.Controls["panel2"].Controls["radioButtonJpg"];
                    RadioButton bmp = (RadioButton)set.Controls["panel2"].Controls["radioButtonBmp"];
                    RadioButton png = (RadioButton)set.Controls["panel2"].Controls["radioButtonPng"];
                    // The parsed numbers go into the NumericUpDown controls, capped at their
                    // maximum. A value is taken only if it parsed as digits; otherwise the default
                    // stays.
                    jpgCompr.Value = Math.Min(jpgCompression, jpgCompr.Maximum);
                    dim.Value = Math.Min(width, dim.Maximum);
                    // vers only ever holds "1", "2" or "3", so the else branch means 3 and checks
                    // radioButton3, which is captioned Both or Entrambi.
                    if (vers == "1") { vers1.Checked = true; }
                    else if (vers == "2")
                    {
                        vers2.Checked = true;
                    }
                    else
                    {
                        vers3.Checked = true;
                    }
                    // outputimage is only ever jpg, bmp or png, so exactly one format button is
                    // set here. jpg is the fallback for every unrecognised format value.
                    if (outputimage == "bmp") { bmp.Checked = true; }
                    else if (outputimage == "png")
                    {
                        png.Checked = true;
                    }
                    else
                    {
                        jpg.Checked = true;
                    }
                    // Each flag maps "1" to checked and anything else to unchecked. The pairs
                    // follow the key-to-control mapping, for example resizeFolder to checkBox11,
                    // level_shadows_lowsharp to checkBox16 and light_level_shadows_lowsharp to
                    // checkBox17.
                    if (original == "1") { c1.Checked = true; }
                    else { c1.Checked = false; }
                    if (process == "1") { chproc.Checked = true; }
                    else { chproc.Checked = false; }
                    if (resize == "1") { c11.Checked = true; }
                    else { c11.Checked = false; }
                    if (denoise == "1") { c2.Checked = true; }
                    else { c2.Checked = false; }
                    if (levlshadows == "1") { c3.Checked = true; }
                    else { c3.Checked = false; }
                    if (levlshadowslowsharp == "1") { c16.Checked = true; }
                    else { c16.Checked = false; }
                    if (denoiselvlshadows == "1") { c4.Checked = true; }
                    else { c4.Checked = false; }
                    if (denoiselvlshadowslowsharp == "1") { c5.Checked = true; }
                    else { c5.Checked = false; }
                    if (denoiselvlshadowshighsharp == "1") { c6.Checked = true; }
                    else { c6.Checked = false; }
                    if (lightlevlshadows == "1") { c7.Checked = true; }
                    else { c7.Checked = false; }
                    if (lightlevlshadowslowsharp == "1") { c17.Checked = true; }
                    else { c17.Checked = false; }
                    if (lightdenoiselvlshadows == "1") { c8.Checked = true; }
                    else { c8.Checked = false; }
                    if (lightdenoiselvlshadowslowsharp == "1") { c9.Checked = true; }
                    else { c9.Checked = false; }
                    if (lightdenoiselvlshadowshighsharp == "1") { c10.Checked = true; }
                    else { c10.Checked = false; }
                    if (denoiselvlredeyelowsharp == "1") { c12.Checked = true; }
                    else { c12.Checked = false; }
                    if (denoiselvlredeyehighsharp == "1") { c13.Checked = true; }
                    else { c13.Checked = false; }
                    if (lightdenoiselvlredeyelowsharp == "1") { c14.Checked = true; }
                    else { c14.Checked = false; }
                    if (lightdenoiselvlredeyehighsharp == "1") { c15.Checked = true; }
                    else { c15.Checked = false; }
                }
                // Language follows Form1's radioButtonIta, and any other state gives English. This
                // step runs whether the file was just created or loaded. Both branches set the
                // same controls: labels, check box captions, buttons, version and format radio
                // buttons, tooltips and the title bar.
                if (radioButtonIta.Checked)
                {
                    // According to their captions, label1 heads the check boxes used in folder
                    // mode and label2 heads those used by the context-menu command.
                    set.Controls["label1"].Text = "Scegli i tipi di foto filtrate che vuoi salvare per ogni foto di ingresso nella modalità Apri Cartella";
                    set.Controls["checkBox1"].Text = "originale (convertito nel formato di uscita)";
                    set.Controls["checkBox6"].Text = "solo filtro rumore";
                    set.Controls["checkBox2"].Text = "livelli automatici, equalizzazione ombre (vers2: ideale per alcune foto di natura)";
                    set.Controls["checkBox5"].Text = "filtro rumore, livelli automatici, equalizzazione ombre";
                    set.Controls["checkBox3"].Text = "filtro rumore, livelli automatici, equalizzazione ombre, aumento nitidezza lieve (vers1: default)";
                    set.Controls["checkBox4"].Text = "filtro rumore, livelli automatici, equalizzazione ombre, aumento nitidezza aggressivo";
                    set.Controls["checkBox7"].Text = "riduzione luci, livelli automatici, equalizzazione ombre";
                    set.Controls["checkBox8"].Text = "riduzione luci, filtro rumore, livelli automatici, equalizzazione ombre";
                    set.Controls["checkBox9"].Text = "riduzione luci, filtro rumore, livelli automatici, equalizzazione ombre, aumento nitidezza lieve";
                    set.Controls["checkBox10"].Text = "riduzione luci, filtro rumore, livelli automatici, equalizzazione ombre, aumento nitidezza aggressivo";
                    set.Controls["checkBox12"].Text = "filtro rumore, livelli automatici, occhi rossi, aumento nitidezza lieve (persone)";
                    set.Controls["checkBox13"].Text = "filtro rumore, livelli automatici, occhi rossi, aumento nitidezza aggressiva";
                    set.Controls["checkBox14"].Text = "riduzione luci, filtro rumore, livelli automatici, occhi rossi, aumento nitidezza lieve";
                    set.Controls["checkBox15"].Text = "riduzione luci, filtro rumore, livelli automatici, occhi rossi, aumento nitidezza aggressiva";
                    set.Controls["checkBox16"].Text = "livelli automatici, equalizzazione ombre, aumento nitidezza lieve";
                    set.Controls["checkBox17"].Text = "riduzione luci, livelli automatici, equalizzazione ombre, aumento nitidezza lieve";
                    CheckBox chP = (CheckBox)set.Controls["checkBoxP"];
                    chP.Text = "Processa direttamente";
                    set.Controls["button2"].Text = "Impostazioni iniziali";
                    set.Controls["button1"].Text = "Salva";
                    set.Controls["label2"].Text = "Scegli i tipi di foto filtrate che vuoi salvare quando scegli \"Torvavik Enhance\" dal menù contestuale";
                    set.Controls["panel1"].Controls["radioButton1"].Text = "Versione 1";
                    set.Controls["panel1"].Controls["radioButton2"].Text = "Versione 2";
                    set.Controls["panel1"].Controls["radioButton3"].Text = "Entrambi";
                    NumericUpDown jpegCR = (NumericUpDown)set.Controls["numericUpDownJpeg"];
                    Label labelCompressionForJPG = (Label)set.Controls["labelJpgCompression"];
                    labelCompressionForJPG.Text = "Qualità jpeg (per salvataggi in jpg)";
                    NumericUpDown dimNUD = (NumericUpDown)set.Controls["numericUpDown1"];
                    Label labelUOMResize = (Label)set.Controls["label3"];
                    labelUOMResize.Text = "(dimensione più grande)";
                    CheckBox chResize = (CheckBox)set.Controls["checkBox11"];
                    chResize.Text = "Ridimensiona";
                    string tipResizeIta = "Se vuoi che le foto processate siano ridimensionate, abilita il flag e imposta la risoluzione a cui vuoi vengano ridimensionate";
                    string tipJpgIta = "Rappresenta la qualità di compressione jpeg dell'immagine salvata nella modalità Apri Cartella o quando scegli \"Torvavik Enhance\" dal menù contestuale.\nFunziona soltanto se si è selezionato jpg come formato di uscita.";
                    string tipProcIta = "Se selezioni il flag, la foto sarà processata direttamente dopo la selezione.\nQuesto accade o quando trascini una foto sulla finestra di anteprima, o quando apri una foto selezionando \"Open with Torvavik\" attraverso il mouse destro sul file.\nRappresenta anche il valore di default della finestra Apri File e Apri Url.";
                    string tipFormatIta = "Scegli il formato di uscita dell'immagine salvata nella modalità Apri Cartella o quando scegli \"Torvavik Enhance\" dal menù contestuale";
                    // The resize tooltip is attached to the resize check box, the size box and the
                    // unit label, so hovering over any of them shows it. The other ToolTip
                    // components on SettingsForm cover jpeg quality, direct processing and output
                    // format.
                    set.toolResize.SetToolTip(dimNUD, tipResizeIta);
                    set.toolResize.SetToolTip(labelUOMResize, tipResizeIta);
                    set.toolResize.SetToolTip(chResize, tipResizeIta);
                    set.toolTipJpg.SetToolTip(jpegCR, tipJpgIta);
                    set.toolTipJpg.SetToolTip(labelCompressionForJPG, tipJpgIta);
                    set.toolTipProc.SetToolTip(chP, tipProcIta);
                    Label outImTit = (Label)set.Controls["outputimage"];
                    outImTit.Text = "Formato uscita";
                    Panel panF = (Panel)set.Controls["panel2"];
                    RadioButton jpgButton = (RadioButton)panF.Controls["radioButtonJpg"];
                    RadioButton bmpButton = (RadioButton)panF.Controls["radioButtonBmp"];
                    RadioButton pngButton = (RadioButton)panF.Controls["radioButtonPng"];
                    set.toolTipFormat.SetToolTip(outImTit, tipFormatIta);
                    set.toolTipFormat.SetToolTip(panF, tipFormatIta);
                    set.toolTipFormat.SetToolTip(jpgButton, tipFormatIta);
                    set.toolTipFormat.SetToolTip(bmpButton, tipFormatIta);
                    set.toolTipFormat.SetToolTip(pngButton, tipFormatIta);
                    // The window title is set on the form's custom title bar control from
                    // TitleBarControl.
                    set.formTitleBarControl1.Title = "Settaggi";
                }
                else
                {
                    // The English captions mirror the Italian branch control for control. A
                    // control added to the dialog needs its text and tooltip set in both branches,
                    // or it keeps its designer text in one language.
                    set.Controls["label1"].Text = "Choose types of filtered photos you want to save for each entry photo in the Select Folder mode";
                    set.Controls["checkBox1"].Text = "original (converted to output format)";
                    set.Controls["checkBox6"].Text = "just denoise filter";
                    set.Controls["checkBox2"].Text = "auto levels, shadows equalization (vers2: ideal for some nature photos)";
                    set.Controls["checkBox5"].Text = "denoise filter, auto levels, shadows equalization";
                    set.Controls["checkBox3"].Text = "denoise filter, auto levels, shadows equalization, low sharpening (vers1: default)";
                    set.Controls["checkBox4"].Text = "denoise filter, auto levels, shadows equalization, aggressive sharpening";
                    CheckBox chP = (CheckBox)set.Controls["checkBoxP"];
                    chP.Text = "Process directly";
                    set.Controls["checkBox7"].Text = "reduce light, auto levels, shadows equalization";
                    set.Controls["checkBox8"].Text = "reduce light, denoise filter, auto levels, shadows equalization";
                    set.Controls["checkBox9"].Text = "reduce light, denoise filter, auto levels, shadows equalization, low sharpening ";
                    set.Controls["checkBox10"].Text = "reduce light, denoise filter, auto levels, shadows equalization, aggressive sharpening";
                    set.Controls["checkBox12"].Text = "denoise filter, auto levels, red eyes, low sharpening (people)";
                    set.Controls["checkBox13"].Text = "denoise filter, auto levels, red eyes, aggressive sharpening";
                    set.Controls["checkBox14"].Text = "reduce light, denoise filter, auto levels, red eyes, low sharpening";
                    set.Controls["checkBox15"].Text = "reduce light, denoise filter, auto levels, red eyes, aggressive sharpening";
                    set.Controls["checkBox16"].Text = "auto levels, shadows equalization, low sharpening";
                    set.Controls["checkBox17"].Text = "reduce light, auto levels, shadows equalization, low sharpening";
                    set.Controls["button2"].Text = "Default settings";
                    set.Controls["button1"].Text = "Save";
                    set.Controls["label2"].Text = "Choose types of filtered photos you want to save when you choose \"Torvavik Enhance\" from context menù";
                    set.Controls["panel1"].Controls["radioButton1"].Text = "Version 1";
                    set.Controls["panel1"].Controls["radioButton2"].Text = "Version 2";
                    set.Controls["panel1"].Controls["radioButton3"].Text = "Both";
                    NumericUpDown jpegCR = (NumericUpDown)set.Controls["numericUpDownJpeg"];
                    Label labelCompressionForJPG = (Label)set.Controls["labelJpgCompression"];
                    labelCompressionForJPG.Text = "Jpeg quality (only for jpg save)";
                    NumericUpDown dimNUD = (NumericUpDown)set.Controls["numericUpDown1"];
                    Label labelUOMResize = (Label)set.Controls["label3"];
                    labelUOMResize.Text = "(higher dimension)";
                    CheckBox chResize = (CheckBox)set.Controls["checkBox11"];
                    chResize.Text = "Resize";
                    string tipResize = "If you want resize enhanced photos, enable flag and choose resolution";
                    string tipJpg = "Represents the jpeg compression quality of saved image in the Open Folder mode or when you choose \"Torvavik Enhance \" from the context menù.\nWorks only if you have selected jpg output format.";
                    string tipProc = "If you select the flag, the photo will be processed directly after selection.\nThis happens either when you drag a photo on the preview window, or when you open a photo by selecting  \"Open with Torvavik \" by right-clicking on the file.\nAlso represents the default value of the Open File and Open Url window.";
                    string tipFormat = "Choose the output format of the saved image in the Open Folder mode or when you choose \"Torvavik Enhance \" from the context menu";
                    set.toolResize.SetToolTip(dimNUD, tipResize);
                    set.toolResize.SetToolTip(labelUOMResize, tipResize);
                    set.toolResize.SetToolTip(chResize, tipResize);
                    set.toolTipJpg.SetToolTip(jpegCR, tipJpg);
                    set.toolTipJpg.SetToolTip(labelCompressionForJPG, tipJpg);
                    set.toolTipProc.SetToolTip(chP, tipProc);
                    Label outImTit = (Label)set.Controls["outputimage"];
                    outImTit.Text = "Output format";
                    Panel panF = (Panel)set.Controls["panel2"];
                    RadioButton jpgButton = (RadioButton)panF.Controls["radioButtonJpg"];
                    RadioButton bmpButton = (RadioButton)panF.Controls["radioButtonBmp"];
                    RadioButton pngButton = (RadioButton)panF.Controls["radioButtonPng"];
                    set.toolTipFormat.SetToolTip(outImTit, tipFormat);
                    set.toolTipFormat.SetToolTip(panF, tipFormat);
                    set.toolTipFormat.SetToolTip(jpgButton, tipFormat);
                    set.toolTipFormat.SetToolTip(bmpButton, tipFormat);
                    set.toolTipFormat.SetToolTip(pngButton, tipFormat);
                    set.formTitleBarControl1.Title = "Settings";
                }
                // Modal call: it returns only when the dialog closes, and the using declaration
                // then disposes the form.
                set.ShowDialog();
            }
        }
    }
}
