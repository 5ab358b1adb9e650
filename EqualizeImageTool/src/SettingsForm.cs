/*
 * Shows the program's settings as checkboxes, radio buttons and numeric boxes, and saves them as
 * one "key=value;key=value" line. The constructor builds the key-to-checkbox map and then loads
 * DefaultLine into the controls; it does not read any saved file. FillControls parses a line into
 * the controls, and ControlValue reads one key back out. The save button rebuilds the line key by
 * key, in DefaultLine's order, and writes it. The reset button reloads DefaultLine.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    public partial class SettingsForm : Form
    {
        // The line Form1 writes when the settings file is missing; its keys and their order are the ones Save writes.
        private const string DefaultLine = "original=1;denoise=0;level_shadows=1;denoise_level_shadows=0;denoise_level_shadows_lowsharp=1;denoise_level_shadows_highsharp=0;light_level_shadows=1;light_denoise_level_shadows=0;light_denoise_level_shadows_lowsharp=1;light_denoise_level_shadows_highsharp=0;denoise_level_redeye_lowsharp=1;denoise_level_redeye_highsharp=0;light_denoise_level_redeye_lowsharp=1;light_denoise_level_redeye_highsharp=0;level_shadows_lowsharp=0;light_level_shadows_lowsharp=0;version=3;format=jpg;jpeg=94;proc=1;resizeFolder=0;resizeWidthFolder=2400";

        /// <summary>
        /// Holds only the on/off keys. The keys version, format, jpeg and resizeWidthFolder are
        /// mapped by hand to the radio buttons and numeric boxes in FillControls and ControlValue.
        /// </summary>
        private readonly Dictionary<string, CheckBox> flags;

        public SettingsForm()
        {
            // Must run first, because the map below stores the checkbox fields that
            // InitializeComponent creates and they are null until then.
            InitializeComponent();
            // The same key to checkbox mapping that Form1's settings button reads the file with.
            flags = new Dictionary<string, CheckBox>
            {
                { "original", checkBox1 }, { "denoise", checkBox6 }, { "level_shadows", checkBox2 },
                { "denoise_level_shadows", checkBox5 }, { "denoise_level_shadows_lowsharp", checkBox3 },
                { "denoise_level_shadows_highsharp", checkBox4 }, { "light_level_shadows", checkBox7 },
                { "light_denoise_level_shadows", checkBox8 }, { "light_denoise_level_shadows_lowsharp", checkBox9 },
                { "light_denoise_level_shadows_highsharp", checkBox10 }, { "denoise_level_redeye_lowsharp", checkBox12 },
                { "denoise_level_redeye_highsharp", checkBox13 }, { "light_denoise_level_redeye_lowsharp", checkBox14 },
                { "light_denoise_level_redeye_highsharp", checkBox15 }, { "level_shadows_lowsharp", checkBox16 },
                { "light_level_shadows_lowsharp", checkBox17 }, { "proc", checkBoxP }, { "resizeFolder", checkBox11 }
            };
            // Runs only after the map exists, because FillControls looks each key up in it.
            FillControls(DefaultLine);
        }

        private void FillControls(string line)
        {
            // Unknown keys are skipped, and an empty segment from a trailing ';' matches no
            // branch, so it is harmless. A known key without '=' throws on kv[1]. int.Parse throws
            // on non-digits, and Value throws when the number is outside the box's
            // Minimum..Maximum (numericUpDown1 allows up to 100000).
            foreach (string[] kv in line.Split(';').Select(x => x.Split('=')))
            {
                // Any version other than "1" or "2" selects radioButton3, and any format other
                // than bmp or png selects jpg. Setting one radio button's Checked clears the
                // others in its panel.
                if (flags.ContainsKey(kv[0])) { flags[kv[0]].Checked = kv[1] == "1"; }
                else if (kv[0] == "version") { (kv[1] == "1" ? radioButton1 : kv[1] == "2" ? radioButton2 : radioButton3).Checked = true; }
                else if (kv[0] == "format") { (kv[1] == "bmp" ? radioButtonBmp : kv[1] == "png" ? radioButtonPng : radioButtonJpg).Checked = true; }
                else if (kv[0] == "jpeg") { numericUpDownJpeg.Value = int.Parse(kv[1], CultureInfo.InvariantCulture); }
                else if (kv[0] == "resizeWidthFolder") { numericUpDown1.Value = int.Parse(kv[1], CultureInfo.InvariantCulture); }
            }
        }

        private string ControlValue(string key)
        {
            if (flags.ContainsKey(key)) { return flags[key].Checked ? "1" : "0"; }
            if (key == "version") { return radioButton1.Checked ? "1" : radioButton2.Checked ? "2" : "3"; }
            if (key == "format") { return radioButtonBmp.Checked ? "bmp" : radioButtonPng.Checked ? "png" : "jpg"; }
            // Every key that reaches this line and is not "jpeg" reads numericUpDown1, which
            // serves resizeWidthFolder. Casting the decimal Value to int turns 2400 into "2400".
            return ((int)(key == "jpeg" ? numericUpDownJpeg : numericUpDown1).Value).ToString(CultureInfo.InvariantCulture);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // When the Separator setting is blank, "/" is used, so the file path becomes Personal
            // + "/TorvaVikTemp/TorvavikSettingsDefinitiveVersion.ini". The folder must already
            // exist, or StreamWriter throws.
            string sep = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Separator"]) ? "/" : ConfigurationManager.AppSettings["Separator"].Trim();
            string def = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + sep + "TorvaVikTemp";
            string tempPath = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TempPath"]) ? def : ConfigurationManager.AppSettings["TempPath"].Trim();
            using (StreamWriter writertxt = new StreamWriter(tempPath + sep + "TorvavikSettingsDefinitiveVersion.ini", false))
            {
                // Keys come from DefaultLine, so the saved line always has exactly its keys in its
                // order, for example "original=1;denoise=0;...". Passing false overwrites the old
                // file.
                writertxt.WriteLine(string.Join(";", DefaultLine.Split(';').Select(x => x.Split('=')[0]).Select(k => k + "=" + ControlValue(k))));
            }
            // Close runs after the using block has flushed and closed the file.
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Only the controls are reset; nothing is written until the save button is pressed.
            FillControls(DefaultLine);
        }
    }
}
