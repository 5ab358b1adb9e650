/*
 * Relabels the main image window's buttons, checkboxes, labels and spinners, and resets their
 * hover hints, in Italian or English. Everything happens in changeLanguage, which returns nothing
 * and works only through Text properties, ToolTip.SetToolTip calls and the visibility of
 * pictureBoxChange. The branch is picked from radioButtonIta, and the two deblur wordings from the
 * deblurPro app setting. Four pieces of form state (rect, isApply, secondApply and actual) pick
 * the crop, preview-note and version texts. Whatever code sets those four must call the method
 * afterwards for the text to follow.
 */
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Imazen.WebP;
using RestSharp;
using ImageResizer;

namespace EqualizeImageTool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Relabels every control and resets every tooltip for the language picked by
        /// radioButtonIta. Italian is used only while that button is checked; any other state gets
        /// English. The method rewrites all text each time, so it can be called again whenever the
        /// language or the apply/crop state changes. Some labels depend on rect, isApply,
        /// secondApply and actual, so call it again after those change or the text goes stale.
        /// </summary>
        private void changeLanguage()
        {
            // Read once per call and shared by both language branches. It decides whether the
            // deblur hints describe a local filter or one that needs an online service.
            int num = 0;
            // int.TryParse leaves num at 0 when the deblurPro setting is missing, empty or not an
            // integer. That includes a null from AppSettings. In each of those cases the hints
            // fall back to the online-service wording, with its internet and 4Mpix warnings. A
            // value of 0 or any negative number does the same; only a value of 1 or more selects
            // the shorter local wording.
            int.TryParse(ConfigurationManager.AppSettings["deblurPro"], out num);
            // Both branches must set the same controls. A control set only in one branch keeps the
            // previous language's text after a switch.
            if (radioButtonIta.Checked)
            {
                // Profile buttons for Italian. The default profile keeps the same word in both
                // languages, but it is still assigned here so that both branches touch exactly the
                // same controls.
                radioButtonDefault.Text = "Default";
                radioButtonDenoise.Text = "Rumore";
                radioButtonNature.Text = "Natura";
                radioButtonEmpty.Text = "Sfocata";
                radioButtonLight.Text = "Luci";
                radioButtonGamma.Text = "Gamma";
                radioButtonPerson.Text = "Persone";
                radioButtonColor.Text = "Colore";
                // The help tooltip set further down tells the user to click the Istruzioni button,
                // so this label and that help text have to use the same word.
                button5.Text = "Istruzioni";
                checkBoxHighlight.Text = "Riduci luce alta";
                saveBtn.Text = "Salva";
                // The help tooltip names these two buttons as Apri File/Apri Url. Renaming either
                // label means editing that help text as well.
                OpenFileBtn.Text = "Apri File";
                button6.Text = "Apri Url";
                button7.Text = "Settaggi";
                // Rotation is one of the operations the help text lists next to flip and crop;
                // only the caption is localized here.
                buttonrotate.Text = "Ruota";
                // The crop button works as a toggle. While a crop rectangle is set it offers to
                // remove the crop; otherwise it offers to crop. This must stay in step with
                // whatever sets or clears rect, and the English branch makes the same check.
                if (rect != null)
                {
                    // Shown while rect is not null, so the same button reads as undo for an
                    // existing crop rectangle.
                    cButtonCrop.Text = "Scroppa";
                }
                else
                {
                    // Shown when rect is null, which is the state before any rectangle has been
                    // drawn.
                    cButtonCrop.Text = "Croppa";
                }
                // Caption for the folder button; the help text does not mention it, so no tooltip
                // needs to match it.
                folderbtn.Text = "Apri Cartella";
                autolevel.Text = "Livelli auto";
                equalizeHDR.Text = "Equalizza ombre";
                redeyecheckbox.Text = "Rimuovi occhi rossi";
                // The slowness note in the caption is fixed, while the longer deblur tooltip below
                // changes with deblurPro. The caption therefore says nothing about an online
                // service in either case.
                checkBoxDeblur.Text = "Sfocatura (molto lento)";
                denoisecheck.Text = "Elimina rumore (lento)";
                // The mouse and help tooltips advise turning off this filter when cropping a small
                // area, and they name it with this same caption.
                sharpchk.Text = "Aumenta dettagli";
                // label1 to label4 sit beside huenumericUpDown, satnumericUpDown,
                // brightnumericUpDown and contUpDown, as the tooltip pairing below shows. The
                // ranges in their text are fixed strings and do not follow the spinners' own
                // limits.
                label1.Text = "Tonalità (da -180.0 a 180.0)";
                // All four reset buttons share one caption, so only their position beside a label
                // tells them apart on screen.
                button1.Text = "Resetta";
                button2.Text = "Resetta";
                label2.Text = "Saturazione (da 0.0 a 10.0)";
                label3.Text = "Luminosità (da -255.0 a 255.0)";
                button3.Text = "Resetta";
                label4.Text = "Contrasto (da 0.0 a 10.0)";
                button4.Text = "Resetta";
                // The help text tells the user to click Applica after each change, so this caption
                // must match the word used there.
                ApplyBtn.Text = "Applica";
                // ResetBtn gets a wider caption than button1 to button4, which sets it apart from
                // the per-value reset buttons.
                ResetBtn.Text = "Resetta Tutto";
                // btnEmpty gets its caption here; what it clears is handled elsewhere in the form.
                btnEmpty.Text = "Svuota";
                // StopBtn is relabelled like every other control; its enabled state is not touched
                // by this method.
                StopBtn.Text = "Ferma";
                // The gamma tooltip and help step 3 say this filter is off by default. That
                // default is not set here; the checkbox keeps its current Checked state.
                checkBoxgamma.Text = "Correzione gamma automatica";
                // The same hint goes on the checkbox, its panel and every label and spinner of the
                // manual adjustments. Hovering anywhere in the group then shows it. When editing
                // the text, change every copy in the group, in both languages.
                toolTipManual.SetToolTip(this.manualChk, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                // A ToolTip set on a container shows only while the pointer is over bare panel
                // area. That is why each child label and spinner also gets its own copy of the
                // hint.
                toolTipManual.SetToolTip(panel1, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(label1, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(huenumericUpDown, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(label2, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(satnumericUpDown, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(label3, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(brightnumericUpDown, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(label4, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                toolTipManual.SetToolTip(contUpDown, "Abilitando le regolazioni puoi ad esempio regolare la luminosità della foto aumentando/diminuendo la luminosità e/o il contrasto.\nOppure se la foto ha colori troppo accesi/spenti regolare la saturazione.\nOppure impostare la saturazione a 0 se si vuole generare una foto in bianco e nero");
                // This hint describes the press-to-compare and crop-rectangle mouse behaviour of
                // the preview. If that handling changes, update this text and the English text
                // together.
                toolTipMouse.SetToolTip(this.pictureBoxMouse, "Il risultato della foto salvata potrebbe essere migliore dell'anteprima mostrata. Tieni premuto il mouse destro o sinistro sulla foto per vedere la foto originale e lascialo per quella filtrata.\nSe usi il crop (indistintamente sull'immagine originale o già processata), la foto sarà ritagliata soltanto in fase di salvataggio (è consigliabile disattivare il filtro aumenta dettagli se si ritaglia una piccola area).\nIn quest'ultimo caso, la funzionalità di visione della foto originale attraverso la pressione del mouse destro o sinistro sarà attiva soltanto al di fuori dell'area del rettangolo;\nla pressione del mouse destro all'interno dell'area croppata evidenzierà la stessa, mentre la pressione del mouse sinistro all'interno serve per spostare il rettangolo stesso.");
                // pictureBox5 is an icon, not a button, so this hint is its only visible
                // explanation. The text states that the command-line tool runs without this window
                // open.
                toolTipCmd.SetToolTip(this.pictureBox5, "Clicca per aprire il tool a riga di comando (non è necessario che l'interfaccia grafica corrente sia aperta per il suo funzionamento)");
                // The ranges quoted here (threshold 0 to 255, strength 0 to 500) are only text.
                // They are not read from the spinners, so keep them matching the limits set on
                // numericUpDownHighLight and numericUpDownHighlight2.
                toolTipHighlight.SetToolTip(this.checkBoxHighlight, "E' possibile ridurre le zone con luce elevata, come flash, alzando i valori delle due caselle di testo\nLa prima casella (da 0 a 255) rappresenta la soglia di ricerca delle aree di luce; la seconda (da 0 a 500) l'azione di riduzione della luce sulle aree trovate\nUsa questo filtro solo in casi di necessità; potrebbe provocare artefatti\nI profili basso/medio/alto ti aiuteranno alla scelta dei valori adeguati");
                // The hint calls numericUpDownHighLight the first box (threshold) and
                // numericUpDownHighlight2 the second (strength), so their on-screen order must
                // stay the same.
                toolTipHighlight.SetToolTip(this.numericUpDownHighLight, "E' possibile ridurre le zone con luce elevata, come flash, alzando i valori delle due caselle di testo\nLa prima casella (da 0 a 255) rappresenta la soglia di ricerca delle aree di luce; la seconda (da 0 a 500) l'azione di riduzione della luce sulle aree trovate\nUsa questo filtro solo in casi di necessità; potrebbe provocare artefatti\nI profili basso/medio/alto ti aiuteranno alla scelta dei valori adeguati");
                toolTipHighlight.SetToolTip(this.numericUpDownHighlight2, "E' possibile ridurre le zone con luce elevata, come flash, alzando i valori delle due caselle di testo\nLa prima casella (da 0 a 255) rappresenta la soglia di ricerca delle aree di luce; la seconda (da 0 a 500) l'azione di riduzione della luce sulle aree trovate\nUsa questo filtro solo in casi di necessità; potrebbe provocare artefatti\nI profili basso/medio/alto ti aiuteranno alla scelta dei valori adeguati");
                // panel4 holds the highlight controls; giving it the hint covers the gaps between
                // them.
                toolTipHighlight.SetToolTip(this.panel4, "E' possibile ridurre le zone con luce elevata, come flash, alzando i valori delle due caselle di testo\nLa prima casella (da 0 a 255) rappresenta la soglia di ricerca delle aree di luce; la seconda (da 0 a 500) l'azione di riduzione della luce sulle aree trovate\nUsa questo filtro solo in casi di necessità; potrebbe provocare artefatti\nI profili basso/medio/alto ti aiuteranno alla scelta dei valori adeguati");
                // These three radio buttons are the basso/medio/alto profiles that the last line
                // of the hint refers to.
                toolTipHighlight.SetToolTip(this.radioButtonLightLow, "E' possibile ridurre le zone con luce elevata, come flash, alzando i valori delle due caselle di testo\nLa prima casella (da 0 a 255) rappresenta la soglia di ricerca delle aree di luce; la seconda (da 0 a 500) l'azione di riduzione della luce sulle aree trovate\nUsa questo filtro solo in casi di necessità; potrebbe provocare artefatti\nI profili basso/medio/alto ti aiuteranno alla scelta dei valori adeguati");
                toolTipHighlight.SetToolTip(this.radioButtonLightMedium, "E' possibile ridurre le zone con luce elevata, come flash, alzando i valori delle due caselle di testo\nLa prima casella (da 0 a 255) rappresenta la soglia di ricerca delle aree di luce; la seconda (da 0 a 500) l'azione di riduzione della luce sulle aree trovate\nUsa questo filtro solo in casi di necessità; potrebbe provocare artefatti\nI profili basso/medio/alto ti aiuteranno alla scelta dei valori adeguati");
                toolTipHighlight.SetToolTip(this.radioButtonLightHigh, "E' possibile ridurre le zone con luce elevata, come flash, alzando i valori delle due caselle di testo\nLa prima casella (da 0 a 255) rappresenta la soglia di ricerca delle aree di luce; la seconda (da 0 a 500) l'azione di riduzione della luce sulle aree trovate\nUsa questo filtro solo in casi di necessità; potrebbe provocare artefatti\nI profili basso/medio/alto ti aiuteranno alla scelta dei valori adeguati");
                // Only checkBoxgamma gets this hint. The gamma profile button further down uses
                // its own ToolTip component with different wording.
                toolTipGamma.SetToolTip(this.checkBoxgamma, "Questo filtro cambia automaticamente la gestione dei colori\nIn molti casi esso genera la corretta percezioni dei colori, in altri fallisce: per questo motivo è disabilitato di default");
                // The quoted strength range (0.5 to 3.0) and the count of four algorithms are
                // plain text. Keep them matching numericUpDownAutoLevel and radioButtonAutolevels1
                // to radioButtonAutolevels4.
                toolTipLevels.SetToolTip(this.autolevel, "E' possibile aumentare l'azione del filtro impostando un valore che va da 0.5 a 3.0.\nE' possibile scegliere tra 4 algoritmi differenti");
                // The spinner gets the same hint as the checkbox, so the quoted 0.5 to 3.0 range
                // shows where the value is edited.
                toolTipLevels.SetToolTip(this.numericUpDownAutoLevel, "E' possibile aumentare l'azione del filtro impostando un valore che va da 0.5 a 3.0.\nE' possibile scegliere tra 4 algoritmi differenti");
                toolTipLevels.SetToolTip(this.panel11, "E' possibile aumentare l'azione del filtro impostando un valore che va da 0.5 a 3.0.\nE' possibile scegliere tra 4 algoritmi differenti");
                // The four autolevel radio buttons are the four algorithms the hint counts. The
                // help text refers to three of them as vers.2 to vers.4.
                toolTipLevels.SetToolTip(this.radioButtonAutolevels1, "E' possibile aumentare l'azione del filtro impostando un valore che va da 0.5 a 3.0.\nE' possibile scegliere tra 4 algoritmi differenti");
                toolTipLevels.SetToolTip(this.radioButtonAutolevels2, "E' possibile aumentare l'azione del filtro impostando un valore che va da 0.5 a 3.0.\nE' possibile scegliere tra 4 algoritmi different");
                toolTipLevels.SetToolTip(this.radioButtonAutolevels3, "E' possibile aumentare l'azione del filtro impostando un valore che va da 0.5 a 3.0.\nE' possibile scegliere tra 4 algoritmi differenti");
                toolTipLevels.SetToolTip(this.radioButtonAutolevels4, "E' possibile aumentare l'azione del filtro impostando un valore che va da 0.5 a 3.0.\nE' possibile scegliere tra 4 algoritmi differenti");
                // This is the long getting-started help on the help icon. It mentions the two
                // filtered versions that the label8 logic further down reports on.
                toolTipHelp.SetToolTip(this.pictureBox6, "Scegli la foto da Apri File/Apri Url o trascinandola sulla finestra a destra, lascia i settaggi preimpostati, clicca su Applica e attendi che Torvavik lavori per te.\nSe non sei soddisfatto, gli interventi manuali più comuni sono:\n1)Aumenta o diminuisci la luminosità a tuo piacimento e riclicca su Applica\n(nel caso di foto scura è preferibile aumentare l'equalizzazione ombre e/o i livelli automatici piuttosto che la luminosità/contrasto; viceversa se è troppo chiara; o puoi provare i livelli automatici vers.2 o vers.3 o vers.4)\n2)Se la foto ti sembra troppo saturata (esempio troppo tendente al rosso) diminuisci la saturazione ad esempio da 0.98 a 0.9, o al contrario se si vuole la foto più vivida, aumenta ad esempio la saturazione da 0.98 a 1.1; infine riclicca Applica\n3)Puoi anche provare a cambiare automaticamente la gestione dei colori usando la correazione automatica della gamma (in alcuni casi funziona bene, in altri fallisce)\n4)E' possibile ridurre le aree con luce elevata, come flash, utilizzando questo filtro e alzando i valori nelle 2 caselle di testo(in alcuni casi potrebbe generare artefatti)\n5)E' possibile anche rimuovere la sfocatura nella foto usando il filtro relativo\nInfine clicca su Salva per salvare la tua foto\nSaranno create 2 versioni di foto filtrate: versione 1(default) e versione 2(ideale per alcune foto di natura).\nPuoi effettuare operazioni come rotazione, flip e crop; in quest'ultimo caso la foto sarà croppata all'area selezionata soltanto al salvataggio finale.\nNB: è consigliabile impostare la riduzione automatica occhi rossi solo se è effettivamente presente questo difetto\nSe usi il crop, è consigliabile disattivare il filtro aumenta dettagli se si ritaglia una piccola area\nPer istruzioni più dettagliate clicca sul tasto Istruzioni");
                // The version number is written into the text here and again in the English
                // branch. Both must be changed together.
                toolTipSupport.SetToolTip(this.pictureBox7, "Supporto Torvavik 6.2.0");
                // The denoise and sharpen hints both say the filter is skipped in version 2. Keep
                // this in line with how version 2 is actually produced.
                toolTipDenoise.SetToolTip(this.denoisecheck, "NB: alcune volte l'anteprima a destra potrebbe essere blurrata dopo l'applicazione di questo filtro,\nma in realtà l'effetto dovrebbe non esserci nella foto finale salvata.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                // The two order profiles are radioButtonSharp1 and radioButtonSharp2. The three
                // action levels are radioButtonLow, radioButtonMedium and radioButtonHigh, which
                // is why all of them share this one hint.
                toolTipSharp.SetToolTip(this.sharpchk, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                toolTipSharp.SetToolTip(this.radioButtonLow, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                toolTipSharp.SetToolTip(this.radioButtonMedium, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                toolTipSharp.SetToolTip(this.radioButtonHigh, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                // Both panel2 and panel12 get the sharpen hint, so hovering over bare space in
                // either container of that group shows it.
                toolTipSharp.SetToolTip(this.panel2, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                toolTipSharp.SetToolTip(this.panel12, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                toolTipSharp.SetToolTip(this.radioButtonSharp1, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                toolTipSharp.SetToolTip(this.radioButtonSharp2, "E' possibile scegliere tra 2 profili diversi: il primo applicherà il filtro dopo la riduzione rumore, se abilitata, il secondo viceversa.\nE' possibile inoltre scegliere tra 3 livelli di azione differenti.\nQuesto effetto non sarà applicato nella versione 2 filtrata (ideale per alcune foto natura)");
                // The hint is set even when secondApply is false and pictureBoxChange is hidden
                // further down. It only appears once the icon is made visible.
                toolTipChange.SetToolTip(this.pictureBoxChange, "Clicca qui per cambiare la versione filtrata");
                // Each profile radio button has its own ToolTip component rather than sharing one,
                // so every profile text can be changed on its own.
                toolTipGammaProfile.SetToolTip(this.radioButtonGamma, "Questo profilo modifica la gestione dei colori. Ideale per foto tendenti al rosso");
                toolTipColorProfile.SetToolTip(this.radioButtonColor, "Questo profilo è simile al default ma restituisce una foto con colori più accesi");
                toolTipHighlightProfile.SetToolTip(this.radioButtonLight, "Questo profilo imposta un set di filtri ideali nel caso di situazioni con luci forti, fuochi, bruciature derivate dal sole");
                toolTipPersonProfile.SetToolTip(this.radioButtonPerson, "Questo profilo imposta un set di filtri ideali nel caso di soggetti umani");
                // The default profile hint is the general-purpose one; the other profile hints
                // each describe a narrower kind of photo.
                toolTipDefaultProfile.SetToolTip(this.radioButtonDefault, "Questo profilo imposta un set di filtri che andranno bene nella maggiorparte dei casi");
                toolTipNatureProfile.SetToolTip(this.radioButtonNature, "Questo profilo imposta un set di filtri ideale per foto con natura, in cui è consigliabile non applicare filtri di riduzione rumore e aumento nitidezza");
                toolTipDenoiseProfile.SetToolTip(this.radioButtonDenoise, "Questo profilo è ideale per quelle foto in cui si vuole rimuovere esclusivamente il rumore, senza modificare il resto");
                // With deblurPro of 1 or more, only the slowness is mentioned. Otherwise the
                // tooltip warns about the online service and the 4Mpix limit with resize on save.
                if (num > 0)
                {
                    // Example: a deblurPro value of " 3 " parses to 3, because int.TryParse
                    // accepts surrounding white space and a sign, so this shorter text is used. A
                    // value of "1.0" fails to parse, leaves num at 0, and selects the else branch.
                    toolTipEmpty.SetToolTip(this.radioButtonEmpty, "Questo profilo rimuove la sfocatura. Il profilo è molto lento ");
                }
                else
                {
                    // Chosen when num is 0 or less. The 4Mpix limit and the resize on save are
                    // stated only in text; this method does not enforce them.
                    toolTipEmpty.SetToolTip(this.radioButtonEmpty, "Questo profilo rimuove la sfocatura.\nE' necessaria una connessione ad internet essendo utilizzato un servizio online.\nIl profilo è molto lento e la massima risoluzione accettata è 4Mpix, oltre a cui, in fase di salvataggio, la foto sarà ridimensionata");
                }
                // The quoted shadow range (0.0 to 3.0) is text only. Keep it matching
                // numericUpDownShadow.
                toolTipShadow.SetToolTip(this.equalizeHDR, "E' possibile aumentare la luminosità delle ombre usando un valore da 0.0 fino ad un massimo di 3.0\nI profili basso/medio/alto ti aiuteranno alla scelta del valore adeguato");
                // panel3 is the container of the shadow group, and giving it the hint covers the
                // space between the spinner and the profile buttons.
                toolTipShadow.SetToolTip(this.panel3, "E' possibile aumentare la luminosità delle ombre usando un valore da 0.0 fino ad un massimo di 3.0\nI profili basso/medio/alto ti aiuteranno alla scelta del valore adeguato");
                toolTipShadow.SetToolTip(this.radioButtonShadowLow, "E' possibile aumentare la luminosità delle ombre usando un valore da 0.0 fino ad un massimo di 3.0\nI profili basso/medio/alto ti aiuteranno alla scelta del valore adeguato");
                toolTipShadow.SetToolTip(this.radioButtonShadowMedium, "E' possibile aumentare la luminosità delle ombre usando un valore da 0.0 fino ad un massimo di 3.0\nI profili basso/medio/alto ti aiuteranno alla scelta del valore adeguato");
                toolTipShadow.SetToolTip(this.radioButtonShadowHigh, "E' possibile aumentare la luminosità delle ombre usando un valore da 0.0 fino ad un massimo di 3.0\nI profili basso/medio/alto ti aiuteranno alla scelta del valore adeguato");
                // The spinner carries the same hint as the checkbox, so the 0.0 to 3.0 range shows
                // where the value is typed.
                toolTipShadow.SetToolTip(this.numericUpDownShadow, "E' possibile aumentare la luminosità delle ombre usando un valore da 0.0 fino ad un massimo di 3.0\nI profili basso/medio/alto ti aiuteranno alla scelta del valore adeguato");
                // This repeats the deblurPro test for the deblur filter group. All six controls of
                // the group get the same wording so that hovering over any of them agrees.
                if (num > 0)
                {
                    // Local-filter wording, used when deblurPro is 1 or more. It keeps the 0 to
                    // 100 strength range and the three profiles but leaves out the connection and
                    // resolution warnings.
                    toolTipDeblur.SetToolTip(this.checkBoxDeblur, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è' anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nIl filtro è molto lento");
                    toolTipDeblur.SetToolTip(this.numericUpDownDeblur, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nIl filtro è molto lento");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurLow, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nIl filtro è molto lento");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurMedium, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nIl filtro è molto lento");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurHigh, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nIl filtro è molto lento");
                    toolTipDeblur.SetToolTip(this.panel13, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nIl filtro è molto lento");
                }
                else
                {
                    // Online-service wording for the whole deblur group. It is selected by the
                    // same num test as the profile button's hint above, so both always agree.
                    toolTipDeblur.SetToolTip(this.checkBoxDeblur, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è' anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nE' necessaria una connessione ad internet essendo utilizzato un servizio online!\nIl filtro è molto lento e la massima risoluzione accettata è 4Mpix, oltre a cui, in fase di salvataggio, la foto sarà ridimensionata");
                    toolTipDeblur.SetToolTip(this.numericUpDownDeblur, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nE' necessaria una connessione ad internet essendo utilizzato un servizio online!\nIl filtro è molto lento e la massima risoluzione accettata è 4Mpix, oltre a cui, in fase di salvataggio, la foto sarà ridimensionata");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurLow, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nE' necessaria una connessione ad internet essendo utilizzato un servizio online!\nIl filtro è molto lento e la massima risoluzione accettata è 4Mpix, oltre a cui, in fase di salvataggio, la foto sarà ridimensionata");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurMedium, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nE' necessaria una connessione ad internet essendo utilizzato un servizio online!\nIl filtro è molto lento e la massima risoluzione accettata è 4Mpix, oltre a cui, in fase di salvataggio, la foto sarà ridimensionata");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurHigh, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nE' necessaria una connessione ad internet essendo utilizzato un servizio online!\nIl filtro è molto lento e la massima risoluzione accettata è 4Mpix, oltre a cui, in fase di salvataggio, la foto sarà ridimensionata");
                    toolTipDeblur.SetToolTip(this.panel13, "E' possibile rimuovere la sfocatura abilitando il filtro relativo; è anche possibile aumentare l'azione di tale filtro impostando un valore tra 0 e 100 o scegliere 3 profili (alto, medio, basso) preimpostati\nE' necessaria una connessione ad internet essendo utilizzato un servizio online!\nIl filtro è molto lento e la massima risoluzione accettata è 4Mpix, oltre a cui, in fase di salvataggio, la foto sarà ridimensionata");
                }
                // The quoted red-eye range (1.5 to 3.0) and the 0.1 step advice are text only.
                // Keep them matching numericUpDownRedEyes. Lower values mean a stronger effect.
                toolTipRedEye.SetToolTip(this.redeyecheckbox, "E' in grado di rilevare automaticamente occhi rossi e correggerli; è possibile settare un valore che va da 1.5 a 3.0:\npiù basso è il valore più alto sarà l'effetto del filtro ma potrebbe generare artefatti.\nQuindi aumentare il valore a step di 0.1 se sono stati eliminati gli occhi rossi ma generato artefatti; dimunuire a step di 0.1 se il filtro non è riuscito a correggere gli occhi rossi");
                // The spinner repeats the checkbox hint so that the advice about 0.1 steps appears
                // next to the value it refers to.
                toolTipRedEye.SetToolTip(this.numericUpDownRedEyes, "E' in grado di rilevare automaticamente occhi rossi e correggerli; è possibile settare un valore che va da 1.5 a 3.0:\npiù basso è il valore più alto sarà l'effetto del filtro ma potrebbe generare artefatti.\nQuindi aumentare il valore a step di 0.1 se sono stati eliminati gli occhi rossi ma generato artefatti; dimunuire a step di 0.1 se il filtro non è riuscito a correggere gli occhi rossi");
                // The preview note appears only after a result has been produced. Before that the
                // label is cleared, so it does not show a hint that does not apply yet.
                if (isApply)
                {
                    // Shown once isApply is true. It explains that holding the mouse on the
                    // preview shows the original, which only makes sense after a filtered result
                    // exists.
                    label5.Text = "Il risultato della foto salvata potrebbe essere migliore dell'anteprima mostrata. Tieni premuto il mouse sulla foto per vedere la foto originale e lascialo per quella filtrata";
                }
                else
                {
                    // Setting an empty string clears the note but leaves label5 visible and in its
                    // place, so the layout does not shift when the note appears later.
                    label5.Text = "";
                }
                // The version switch is shown only when a second version exists. Otherwise both
                // the label and pictureBoxChange are hidden or cleared, so the user cannot switch
                // to a version that is missing.
                if (secondApply)
                {
                    // actual holds the version now shown. Any value other than exactly "first" is
                    // treated as version 2, including null or a different case.
                    if (actual == "first")
                    {
                        // Example: with secondApply true and actual equal to "first", this version
                        // 1 text appears and points the user to the switch icon beside it.
                        label8.Text = "VERSIONE 1: se la foto è sfocata (può accadere con alcune foto di natura), clicca sul bottone accanto";
                    }
                    else
                    {
                        // Reached for any actual other than "first", such as "second". The text
                        // invites a second click to go back to the previous result.
                        label8.Text = "VERSIONE 2(ideale per foto di natura):se preferisci il risultato precedente,riclicca sul tasto accanto";
                    }
                    // The switch icon is made visible only together with a version text in label8.
                    pictureBoxChange.Visible = true;
                }
                else
                {
                    // With no second version, label8 is emptied and the icon hidden, which also
                    // hides the change hint set above.
                    label8.Text = "";
                    pictureBoxChange.Visible = false;
                }
                // The level buttons of the sharpen, shadow, highlight and deblur groups share the
                // same three words. They are set last, but the order within the branch does not
                // matter.
                radioButtonLow.Text = "Basso";
                // radioButtonLow, radioButtonMedium and radioButtonHigh belong to the sharpen
                // group, as their shared hint above shows.
                radioButtonMedium.Text = "Medio";
                radioButtonHigh.Text = "Alto";
                // Shadow group levels; the Italian shadow hint calls these the basso/medio/alto
                // profiles.
                radioButtonShadowLow.Text = "Basso";
                radioButtonShadowMedium.Text = "Medio";
                radioButtonShadowHigh.Text = "Alto";
                // Highlight group levels, named in the highlight hint as the profiles that help
                // pick the two values.
                radioButtonLightLow.Text = "Basso";
                radioButtonLightMedium.Text = "Medio";
                radioButtonLightHigh.Text = "Alto";
                // Deblur group levels, which both deblur hint variants call the three preset
                // profiles.
                radioButtonDeblurLow.Text = "Basso";
                radioButtonDeblurMedium.Text = "Medio";
                radioButtonDeblurHigh.Text = "Alto";
            }
            else
            {
                // This is the English branch. It mirrors the Italian one control for control,
                // including the same rect, deblurPro, isApply, secondApply and actual checks.
                radioButtonDefault.Text = "Default";
                // English captions of the profile buttons. radioButtonEmpty reads Deblur here and
                // Sfocata in Italian, so its caption names the blur-removal profile in both
                // languages.
                radioButtonDenoise.Text = "Denoise";
                radioButtonNature.Text = "Nature";
                radioButtonEmpty.Text = "Deblur";
                radioButtonLight.Text = "Light";
                radioButtonGamma.Text = "Gamma";
                radioButtonPerson.Text = "People";
                radioButtonColor.Text = "Color";
                button5.Text = "Istructions";
                checkBoxHighlight.Text = "Reduce high light";
                // This branch sets the rotate caption before the crop toggle while the Italian
                // branch sets it after. Each line touches a different control, so the order has no
                // effect.
                buttonrotate.Text = "Rotate";
                // Same crop toggle as in the Italian branch. The wording depends on whether a crop
                // rectangle is set.
                if (rect != null)
                {
                    // English counterpart of the remove-crop caption, shown while rect is not
                    // null.
                    cButtonCrop.Text = "Uncrop";
                }
                else
                {
                    cButtonCrop.Text = "Crop";
                }
                // The English help text names Save, Apply, Open File and Open Url, so these
                // captions must keep matching it.
                saveBtn.Text = "Save";
                OpenFileBtn.Text = "Open File";
                button6.Text = "Open Url";
                button7.Text = "Settings";
                // The English caption describes choosing a folder, while the Italian one describes
                // opening one; both label the same folderbtn.
                folderbtn.Text = "Select Folder";
                autolevel.Text = "Auto Levels";
                equalizeHDR.Text = "Equalize shadows";
                redeyecheckbox.Text = "Remove red eyes";
                checkBoxDeblur.Text = "Deblur (very slow)";
                denoisecheck.Text = "Remove noise (slow)";
                sharpchk.Text = "Enhance sharpness";
                // The English labels quote the same ranges as the Italian ones. Both copies are
                // fixed text, and neither follows the spinners' limits.
                label1.Text = "Hue (from -180.0 to 180.0)";
                button1.Text = "Reset";
                button2.Text = "Reset";
                label2.Text = "Saturation (from 0.0 to 10.0)";
                label3.Text = "Brightness (from -255.0 to 255.0)";
                button3.Text = "Reset";
                label4.Text = "Contrast (from 0.0 to 10.0)";
                button4.Text = "Reset";
                // Apply is the word the English help text tells the user to click after each
                // change.
                ApplyBtn.Text = "Apply";
                ResetBtn.Text = "Reset All";
                btnEmpty.Text = "Empty";
                StopBtn.Text = "Stop";
                checkBoxgamma.Text = "Auto gamma correction";
                // English manual-adjustment hint. As in Italian, the same text goes on manualChk,
                // panel1 and every label and spinner of the group.
                toolTipManual.SetToolTip(this.manualChk, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(panel1, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(label1, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(huenumericUpDown, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(label2, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(satnumericUpDown, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(label3, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(brightnumericUpDown, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(label4, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                toolTipManual.SetToolTip(contUpDown, "Enabling adjustments is necessary to adjust the brightness of the photo by increasing / decreasing the brightness and/or contrast.\nHowever, if the photo has too bright/dull colors, adjust the saturation.\nOr set saturation to 0 if you want generate a black and white photo");
                // English mouse hint for the preview. It mentions both mouse buttons, and it says
                // that the crop rectangle limits where press-to-compare works.
                toolTipMouse.SetToolTip(this.pictureBoxMouse, "Saved photo result could be better of shown preview. Hold down the left/right mouse on the photo to see the original photo and leave it for the filtered one\nIf you use crop (on original or already processed photo), the photo will be cropped only when saving (is recommended that you turn off the Enhance sharpness filter if you crop a small area).\nIn the latter case, the functionality of viewing the original photo by pressing the right/left mouse will be active only outside the rectangle area;\nthe right mouse click inside the cropped area will highlight it, while the left mouse click inside is necessary to move the rectangle.");
                // English hint for the command-line icon, with the same claim that the tool runs
                // without this window.
                toolTipCmd.SetToolTip(this.pictureBox5, "Click to open the command line tool (it is not necessary that the current graphical interface is open to work)");
                // The English gamma hint also states the off-by-default rule, which this method
                // does not enforce.
                toolTipGamma.SetToolTip(this.checkBoxgamma, "This filter will change automatically color management\nIn many cases it generates the right color perception, in few cases it fails: for this reason it is disabled by default");
                // English autolevel hint; it repeats the 0.5 to 3.0 range and the four algorithms
                // across the same seven controls.
                toolTipLevels.SetToolTip(this.autolevel, "It is possibile increase filter strenght using values from 0.5 to 3.0.\nYou can choose between 4 different algorithms");
                toolTipLevels.SetToolTip(this.numericUpDownAutoLevel, "It is possibile increase filter strenght using values from 0.5 to 3.0.\nYou can choose between 4 different algorithms");
                toolTipLevels.SetToolTip(this.panel11, "It is possibile increase filter strenght using values from 0.5 to 3.0.\nYou can choose between 4 different algorithms");
                toolTipLevels.SetToolTip(this.radioButtonAutolevels1, "It is possibile increase filter strenght using values from 0.5 to 3.0.\nYou can choose between 4 different algorithms");
                toolTipLevels.SetToolTip(this.radioButtonAutolevels2, "It is possibile increase filter strenght using values from 0.5 to 3.0.\nYou can choose between 4 different algorithms");
                toolTipLevels.SetToolTip(this.radioButtonAutolevels3, "It is possibile increase filter strenght using values from 0.5 to 3.0.\nYou can choose between 4 different algorithms");
                toolTipLevels.SetToolTip(this.radioButtonAutolevels4, "It is possibile increase filter strenght using values from 0.5 to 3.0.\nYou can choose between 4 different algorithms");
                // These strings contain zero-width spaces before "of". They do not show in the
                // tooltip, but they do take part in any string comparison or search on this text.
                toolTipHighlight.SetToolTip(this.checkBoxHighlight, "It is possible to reduce areas with high light, such as flash, increasing the values \u200B\u200Bof the two text boxes\nThe first box(0 to 255) represents the search threshold for light areas; the second(from 0 to 500) the light reduction action on the areas found\nUse this filter only in cases of need; could cause artifacts\nLow/Medium/High profiles will help you to choose the right values");
                toolTipHighlight.SetToolTip(this.numericUpDownHighLight, "It is possible to reduce areas with high light, such as flash, increasing the values \u200B\u200Bof the two text boxes\nThe first box(0 to 255) represents the search threshold for light areas; the second(from 0 to 500) the light reduction action on the areas found\nUse this filter only in cases of need; could cause artifacts\nLow/Medium/High profiles will help you to choose the right values");
                toolTipHighlight.SetToolTip(this.numericUpDownHighlight2, "It is possible to reduce areas with high light, such as flash, increasing the values \u200B\u200Bof the two text boxes\nThe first box(0 to 255) represents the search threshold for light areas; the second(from 0 to 500) the light reduction action on the areas found\nUse this filter only in cases of need; could cause artifacts\nLow/Medium/High profiles will help you to choose the right values");
                toolTipHighlight.SetToolTip(this.panel4, "It is possible to reduce areas with high light, such as flash, increasing the values \u200B\u200Bof the two text boxes\nThe first box(0 to 255) represents the search threshold for light areas; the second(from 0 to 500) the light reduction action on the areas found\nUse this filter only in cases of need; could cause artifacts\nLow/Medium/High profiles will help you to choose the right values");
                toolTipHighlight.SetToolTip(this.radioButtonLightLow, "It is possible to reduce areas with high light, such as flash, increasing the values \u200B\u200Bof the two text boxes\nThe first box(0 to 255) represents the search threshold for light areas; the second(from 0 to 500) the light reduction action on the areas found\nUse this filter only in cases of need; could cause artifacts\nLow/Medium/High profiles will help you to choose the right values");
                toolTipHighlight.SetToolTip(this.radioButtonLightMedium, "It is possible to reduce areas with high light, such as flash, increasing the values \u200B\u200Bof the two text boxes\nThe first box(0 to 255) represents the search threshold for light areas; the second(from 0 to 500) the light reduction action on the areas found\nUse this filter only in cases of need; could cause artifacts\nLow/Medium/High profiles will help you to choose the right values");
                toolTipHighlight.SetToolTip(this.radioButtonLightHigh, "It is possible to reduce areas with high light, such as flash, increasing the values \u200B\u200Bof the two text boxes\nThe first box(0 to 255) represents the search threshold for light areas; the second(from 0 to 500) the light reduction action on the areas found\nUse this filter only in cases of need; could cause artifacts\nLow/Medium/High profiles will help you to choose the right values");
                // English help text. It comes after the highlight hints here and before them in
                // Italian, which makes no difference because each call sets a different control.
                toolTipHelp.SetToolTip(this.pictureBox6, "Choose the photo from Open File/Open Url button or drag it to the right window, leave the presets, click Apply and wait for Torvavik to work for you.\nIf you are not satisfied, the most common manual interventions are:\n1)Increase or decrease the brightness as you like and reclick to Apply\n(in case of dark photo, is suggested increase shadow equalizazion and/or autolevels, instead of brightness/contrast; vice versa if it is too bright; or you can try autolevels vers.2 or vers.3 or vers.4)\n2)If the photo seems too saturated (example too red) decrease saturation, for example from 0.98 to 0.9, or if you want a more vivid photo, increase saturation, for example from 0.98 to 1.1; then reclick to Apply\n3)You can try to change automatically color management, too, using Automatic gamma correction (in many cases it works good, is others it fails)\n4)It is possible to reduce areas with high light, such as flash, enabling this filter and increasing values on the two text box(in some cases it may generate artifacts)\n5)You can remove blur using deblur\nFinally, click Save to save your photo\nWill be create 2 versions of filtered photos: version 1(default) and version 2(ideal for some nature photos).\nYou can perform operations such as rotation, flip and crop; in this last case the photo will be cropped to the selected area only for the final saving.\nNB: It is advisable to set red eye reduction only if this defect is actually present\nIf you use crop, is recommended that you turn off the Enhance sharpness filter if you crop a small area\nFor more detailed instructions, click on the Instructions button");
                // The version number in this text is the English copy of the one in the Italian
                // support hint.
                toolTipSupport.SetToolTip(this.pictureBox7, "Torvavik 6.2.0 support");
                // English hint for the version switch icon. As in Italian, it only appears while
                // secondApply keeps the icon visible.
                toolTipChange.SetToolTip(this.pictureBoxChange, "Click here to change filtered version");
                // The English denoise hint also says that version 2 skips this filter.
                toolTipDenoise.SetToolTip(this.denoisecheck, "NB: Sometimes, the preview to the right may blur after apply,\nbut the effect should not be in the final saved photo.\nThis filter will not be applied in the filtered version 2 (ideal for some nature photos)");
                // English sharpen hint, set on the same eight controls as in Italian, including
                // both order profile buttons and both containers.
                toolTipSharp.SetToolTip(this.sharpchk, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                toolTipSharp.SetToolTip(this.radioButtonLow, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                toolTipSharp.SetToolTip(this.radioButtonMedium, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                toolTipSharp.SetToolTip(this.radioButtonHigh, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                toolTipSharp.SetToolTip(this.panel2, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                toolTipSharp.SetToolTip(this.panel12, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                toolTipSharp.SetToolTip(this.radioButtonSharp1, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                toolTipSharp.SetToolTip(this.radioButtonSharp2, "It is possible to choose between 2 different profiles: the first one will apply the filter after the noise reduction, if enabled, the second one vice versa.\nYou can also choose between 3 different action levels.\nThis effect will not be applied in the filtered version 2 (ideal for some nature photos)");
                // English profile hints, one per ToolTip component, matching the Italian set
                // button for button.
                toolTipGammaProfile.SetToolTip(this.radioButtonGamma, "This profile changes color management. Ideal for photos tending to red");
                toolTipColorProfile.SetToolTip(this.radioButtonColor, "This profile is similar to default but returns a photo with more vivid colors");
                toolTipHighlightProfile.SetToolTip(this.radioButtonLight, "This profile sets up a set of ideal filters for situations with strong lights, fires, sunburns");
                toolTipPersonProfile.SetToolTip(this.radioButtonPerson, "This profile setup a set of ideal filters for human subjects");
                toolTipDefaultProfile.SetToolTip(this.radioButtonDefault, "This profile setup a set of filters that work fine in most cases");
                toolTipNatureProfile.SetToolTip(this.radioButtonNature, "This profile setup a set of filters ideal for photos with nature, where it is advisable don't apply noise reduction and increase sharpness filters");
                toolTipDenoiseProfile.SetToolTip(this.radioButtonDenoise, "This profile is ideal for those photos where you want to remove noise exclusively, without changing the rest");
                // Same deblurPro split as in the Italian branch. A value of 1 or more drops the
                // online-service and 4Mpix warnings.
                if (num > 0)
                {
                    // Short English wording, used when num is 1 or more.
                    toolTipEmpty.SetToolTip(this.radioButtonEmpty, "This profile removes blur.\nProfile is very slow");
                }
                else
                {
                    // English online-service wording, used when the setting is missing, does not
                    // parse, or is 0 or less.
                    toolTipEmpty.SetToolTip(this.radioButtonEmpty, "This profile removes blur.\nAn internet connection is required as an online service is used.\nProfile is very slow and the maximum resolution accepted is 4Mpix, in addition to which, when saving, the photo will be resized");
                }
                // English shadow hint on the same six controls as the Italian one, with the same
                // 0.0 to 3.0 range.
                toolTipShadow.SetToolTip(this.equalizeHDR, "You can increase shadows bright using values from 0.0 to 3.0\nLow/Medium/High profiles will help you to choose the right value");
                toolTipShadow.SetToolTip(this.panel3, "You can increase shadows bright using values from 0.0 to 3.0\nLow/Medium/High profiles will help you to choose the right value");
                toolTipShadow.SetToolTip(this.radioButtonShadowLow, "You can increase shadows bright using values from 0.0 to 3.0\nLow/Medium/High profiles will help you to choose the right value");
                toolTipShadow.SetToolTip(this.radioButtonShadowMedium, "You can increase shadows bright using values from 0.0 to 3.0\nLow/Medium/High profiles will help you to choose the right value");
                toolTipShadow.SetToolTip(this.radioButtonShadowHigh, "You can increase shadows bright using values from 0.0 to 3.0\nLow/Medium/High profiles will help you to choose the right value");
                toolTipShadow.SetToolTip(this.numericUpDownShadow, "You can increase shadows bright using values from 0.0 to 3.0\nLow/Medium/High profiles will help you to choose the right value");
                // Deblur group hints for English. All six controls must get the same branch's
                // text.
                if (num > 0)
                {
                    // English local-filter deblur wording. The six calls must stay together in
                    // this branch so that no control keeps the online wording.
                    toolTipDeblur.SetToolTip(this.checkBoxDeblur, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nFilter is very slow");
                    toolTipDeblur.SetToolTip(this.numericUpDownDeblur, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nFilter is very slow");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurLow, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nFilter is very slow");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurMedium, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nFilter is very slow");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurHigh, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nFilter is very slow");
                    toolTipDeblur.SetToolTip(this.panel13, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nFilter is very slow");
                }
                else
                {
                    // English online deblur wording for the same six controls. It adds the
                    // connection, slowness and 4Mpix notes.
                    toolTipDeblur.SetToolTip(this.checkBoxDeblur, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nAn internet connection is required as an online service is used\nFilter is very slow and the maximum resolution accepted is 4Mpix, in addition to which, when saving, the photo will be resized");
                    toolTipDeblur.SetToolTip(this.numericUpDownDeblur, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nAn internet connection is required as an online service is used\nFilter is very slow and the maximum resolution accepted is 4Mpix, in addition to which, when saving, the photo will be resized");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurLow, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nAn internet connection is required as an online service is used\nFilter is very slow and the maximum resolution accepted is 4Mpix, in addition to which, when saving, the photo will be resized");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurMedium, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nAn internet connection is required as an online service is used\nFilter is very slow and the maximum resolution accepted is 4Mpix, in addition to which, when saving, the photo will be resized");
                    toolTipDeblur.SetToolTip(this.radioButtonDeblurHigh, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nAn internet connection is required as an online service is used\nFilter is very slow and the maximum resolution accepted is 4Mpix, in addition to which, when saving, the photo will be resized");
                    toolTipDeblur.SetToolTip(this.panel13, "You can remove blur, by enabling this filter; you can change strenght of this filter using values from 0 to 100 or use 3 preconfigured profiles (low, medium, high)\nAn internet connection is required as an online service is used\nFilter is very slow and the maximum resolution accepted is 4Mpix, in addition to which, when saving, the photo will be resized");
                }
                // English red-eye hint. Lower values give a stronger effect, as in the Italian
                // text.
                toolTipRedEye.SetToolTip(this.redeyecheckbox, "Automatically detects red eyes and corrects them; you can set a value range from 1.5 to 3.0:\nwith lower value an higher filter action will be applied, but it may generate artifacts.\nSo, increase the value by 0.1 steps if red eyes are removed but artifacts generated; instead, reduce the value by 0.1 steps if the filter failed to correct the red eyes");
                // Refers to the same numericUpDownRedEyes member as the Italian branch; omitting
                // this has no effect.
                toolTipRedEye.SetToolTip(numericUpDownRedEyes, "Automatically detects red eyes and corrects them; you can set a value range from 1.5 to 3.0:\nwith lower value an higher filter action will be applied, but it may generate artifacts.\nSo, increase the value by 0.1 steps if red eyes are removed but artifacts generated; instead, reduce the value by 0.1 steps if the filter failed to correct the red eyes");
                // Same rule as in the Italian branch. The preview note is shown only once a result
                // exists.
                if (isApply)
                {
                    // English preview note. Unlike the English mouse hint, it does not name the
                    // left or right mouse button.
                    label5.Text = "Saved photo result could be better of shown preview. Hold down mouse on the photo to see the original photo and leave it for the filtered one";
                }
                else
                {
                    // Cleared before any result exists, exactly as in the Italian branch.
                    label5.Text = "";
                }
                // Same version-switch rule as in the Italian branch. The label and
                // pictureBoxChange are shown only when a second version exists, and any actual
                // other than "first" reads as version 2.
                if (secondApply)
                {
                    // The C# == operator on strings compares ordinally and is case-sensitive. For
                    // example, "First" fails this test and shows the version 2 text.
                    if (actual == "first")
                    {
                        // English version 1 text, shown while the first filtered version is
                        // displayed.
                        label8.Text = "VERSION 1: if photo is brurry (it can happen with some nature photos), click on the button next to it";
                    }
                    else
                    {
                        // English version 2 text, shown for every actual value other than "first".
                        label8.Text = "VERSION 2(ideal for nature photos):if you prefer previous version,re-click on the button next to it";
                    }
                    // The icon is shown together with either version text, so the user can switch
                    // in both directions.
                    pictureBoxChange.Visible = true;
                }
                else
                {
                    // Clears the version text when there is no second version.
                    label8.Text = "";
                    // Hides the switch icon so that no switch is offered while only one version
                    // exists.
                    pictureBoxChange.Visible = false;
                }
                // English level captions for the sharpen group, in the same low, medium, high
                // order as the Italian ones.
                radioButtonLow.Text = "Low";
                radioButtonMedium.Text = "Medium";
                radioButtonHigh.Text = "High";
                // English level captions for the shadow group.
                radioButtonShadowLow.Text = "Low";
                radioButtonShadowMedium.Text = "Medium";
                radioButtonShadowHigh.Text = "High";
                // English level captions for the highlight group.
                radioButtonLightLow.Text = "Low";
                radioButtonLightMedium.Text = "Medium";
                radioButtonLightHigh.Text = "High";
                // English level captions for the deblur group, the last controls this branch sets.
                radioButtonDeblurLow.Text = "Low";
                radioButtonDeblurMedium.Text = "Medium";
                radioButtonDeblurHigh.Text = "High";
            }
        }
    }
}
