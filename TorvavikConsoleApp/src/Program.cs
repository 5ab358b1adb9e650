/*
 * Turns a fixed-position command line into a set of photo-filter settings and hands them all to a
 * single Torvavik.Torvavik.Filter call. Main first reads the deblurPro app setting, which shapes
 * both help texts, then answers a help switch in args[0] and returns. Otherwise args[0] becomes
 * the input path, and each later index, when present, overwrites one local default only if it
 * parses and passes its own range or set check. It then prints a waiting message in the culture's
 * language, reads the denoisePro setting, and passes every local plus both app-setting values to
 * Filter in Filter's own parameter order.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Configuration;
using Torvavik;

namespace TorvavikConsoleApp
{
    /// <summary>
    /// Holds only the entry point; every setting lives in locals of Main, so nothing is shared
    /// between runs or threads.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Returns early without processing on an empty argument list or a help switch; otherwise
        /// ends by calling Filter once. Being void, it sets no exit code itself, so the process
        /// reports success unless an exception escapes.
        /// </summary>
        static void Main(string[] args)
        {
            //default settings
            string outputFile = "";
            // Defaults below match the values in the "example full" help line, so passing that
            // line changes nothing. Any argument that fails to parse or falls out of range
            // silently keeps its default here.
            int version = 0;
            int rotation = 0;
            // Off by default. Even while off, resizeVal is still parsed and passed on, so the two
            // travel to Filter as a pair.
            bool resize = false;
            // The help text describes this as the maximum width for landscape photos and the
            // maximum height for portrait ones; only values above zero replace it.
            int resizeVal = 2400;
            bool denoise = true;
            bool redeye = false;
            // Red-eye strength; the help text states that lower values act more strongly, and the
            // parser accepts only 1.5 to 3.0 inclusive.
            double redeyeVal = 1.9;
            bool shadow = true;
            double shadowVal = 0.5;
            bool autolevel = true;
            double autolevelVal = 1.0;
            bool sharp = true;
            int sharpVal = 1;
            bool manual = true;
            double hueVal = 0.0;
            // The default is slightly below the value the help text gives for "reset" (1.0), so an
            // untouched default still adjusts saturation when manual is on.
            double satVal = 0.98;
            // Also non-neutral by default: the help gives 0.0 as the reset value, so the default
            // darkens slightly whenever manual is on.
            double brightVal = -2.0;
            double contVal = 1.0;
            bool autogamma = false;
            bool highlight = false;
            int highlightThresh = 75;
            // Paired with highlightThresh; the parser keeps this in 0..500 and the threshold in
            // 0..255.
            int highlightStrenght = 265;
            int jpegquality = 94;
            // Accepted values are 1 to 4; only 2, 3 and 4 can replace this default, because 1 is
            // already set.
            int autolevelMode = 1;
            // Accepted values are 1 and 2; only an explicit 1 changes it.
            int sharpMode = 2;
            int flipX = 0;
            int flipY = 0;
            // The four crop values start at 0, which the help text describes as "no crop" whenever
            // wCrop or hCrop is 0.
            int xCrop = 0;
            int yCrop = 0;
            int wCrop = 0;
            int hCrop = 0;
            bool deblur = false;
            // Deblur strength, kept in 0..100 by the parser.
            int deblurVal = 15;
            // Limited to 0..120 by the parser at index 35; it has no entry in either help text,
            // yet it is always passed to Filter.
            int deblurSize = 80;
            // With no arguments the tool exits silently, without printing help; args[0] is
            // dereferenced below, so this guard must stay before any use of it.
            if (args.Length < 1)
                return;

            // Read once and reused for both the plain help switch and the waiting message.
            // CultureInfo.ToString returns the culture name, such as "it-IT"; the invariant
            // culture gives an empty name, which selects English.
            string cultureCode = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
            // Besides shaping the help, this value is passed unchanged as the last argument to
            // Filter.
            int deblur_pro = 0;
            // A missing or non-numeric "deblurPro" setting leaves deblur_pro at 0. At 0 the help
            // hides both deblur parameters. At 1 it shows deblur and deblurVal. Above 1 it shows
            // only deblur. Arguments 33 and 34 are parsed whatever this value is.
            Int32.TryParse(ConfigurationManager.AppSettings["deblurPro"], out deblur_pro);
            // Built on every run, help or not. Worked example for the example line's tail: with
            // deblur_pro 0 it ends "... 0 2"; with 1 it ends "... 0 2 0 15"; with 2 it ends "... 0
            // 2 0". The bracketed parameter list gains " [deblur] [deblurVal]" only when
            // deblur_pro is exactly 1, while the deblur description paragraph appears for any
            // value above 0.
            string helpstr_en = "TorvavikLine is a command line utility that lets you enhance your photos without having to open the Torvavik GUI\n"
                + "In this way you can create your personal bat script, for example, or integrate the utility into your application/web service \n"
                + "To work properly, however, it is necessary that Torvavik is installed \n\n"
                + "Torvavik command line usage:\n"
                + "example short: TorvavikLine.exe \"C:\\Test\\image.jpg\"\n"
                + "example full: TorvavikLine.exe \"C:\\Test\\image.jpg\" \"C:\\Test\\output.jpg\" 0 0 0 2400 1 0 1.9 1 0.5 1 1.0 1 1 1 1 0.0 0.98 -2.0 1.0 0 0 75 265 94 0 0 0 0 0 0 2" + (deblur_pro > 0 ? " 0" + (deblur_pro == 1 ? " 15" : "") : "") + "\n\n"
                + "TorvavikLine.exe [inputfilename] [outputfilename] [version] [rotation] [resize] [resizeMaxWidth] [denoise] [redeye] [redeyeVal] [shadow] [shadowVal] [autolevel] [autolevelVal] [autolevelMode] [sharp] [sharpVal] [manual] [hueVal] [satVal] [brightVal] [contVal] [autogamma] [highlight] [highlightThresh] [highlightStrenght] [jpegquality] [flipX] [flipY] [xCrop] [yCrop] [wCrop] [hCrop] [sharpMode]" + (deblur_pro == 1 ? " [deblur] [deblurVal]\n\n" : "\n\n")
                + "NB: as we will see below, all parameters(except inputfilename) are optional, BUT POSITIONAL; so if you want for example change ONLY denoise value respect to default, you need to set al least all previous parameters(write default values, as explained after, if you don't want change), too; however you don't need to set also next parameters(default values will be used automatically)\n\n\n"
                + "inputfilename (mandatory): relative/absolute path of image to enhance\n\n"
                + "outputfilename (optional; default: inputfilename + suffix): relative/absolute path of output file. Accepted formats are jpg, png and bmp(default jpg)\n\n"
                + "version (optional; accepted values:{0,1,2,3}; default:0): it influences the number and types of filtered output photos; "
                + "if 0, this setting is taken by choice in Torvavik GUI settings; if 1, just 1 photo will be out, using set values(or default) as describe later; if 2, just 1 photo will be out, using set values(or default) but without denoise and sharp even if they are ON; if 3, both filtered versions will be out\n\n"
                + "rotation(optional; accepted values: {0,90,180,270}; default:0): it applies rotation by choosen degrees\n\n"
                + "resize(optional; accepted values: {0,1}; default:0): if 1, photo will be resize at max width choosen in next parameter\n\n"
                + "resizeMaxWidth(optional;accepted values > 0; default:2400): if resize is 1, photo will be resized at set width(if photo is in landscape) or height(if photo is in portrait)\n\n"
                + "denoise(optional;accepted values: {0,1}; default:1): if 1, a powerful but slow denoise algorithm will be applied; even if 1, it will be off in filtered version ouput without denoise and sharp, as explained in 'version' parameter" + "\n\n"
                + "redeye(optional; accepted values: {0,1}; default:0): if 1, an automatic faces detection algorithm and red eyes removal will be applied" + "\n\n"
                + "redeyeVal(optional; accepted valued [1.5,3.0]; default 1.9): if redeye is 1, red eye removal algorithm will use this value as strenght; the strenght is greater when the value is lower, but can cause artifacts" + "\n\n"
                + "shadow(optional; accepted values: {0,1}; default:1): if 1, an algorithm to normalize shadows will be applied" + "\n\n"
                + "shadowVal(optional: accepted values: [0.0,3.0]; default 0.5): if shadow is 1, normalization shadows algorithm will use this value as strenght; the strenght is greater when the value is greater (brighter shadows)" + "\n\n"
                + "autolevel(optional; accepted values: {0,1}; default:1): if 1, an automatic levels filter will be applied" + "\n\n"
                + "autolevelVal(optional; accepted values: [0.5,3]; default:1.0): if autolevel is 1, it influences auto level algorithm strenght" + "\n\n"
                + "autolevelMode(optional; accepted values: {1,2,3,4}; default:1): if autolevel is 1, you can choose between 4 different algorithms" + "\n\n"
                + "sharp(optional; accepted values: {0,1}; default:1): if 1, a filter to enhance details will be applied; even if 1, it will be off in filtered version ouput without denoise and sharp, as explained in 'version' parameter" + "\n\n"
                + "sharpVal(optional; accepted values: {1,2,3}: default 1): if sharp is 1, increases sharpness algorithm strenght depends on this value: 1--> low, 2--> medium, 3--> strong" + "\n\n"
                + "manual(optional; accepted values: {0,1}; default:1): if 1, manual color adjustments with next (hue, saturation, brightness, contrast) values will be applied\n\n"
                + "hueVal(optional; accepted values: [-180.0, 180.0]; default 0.0 (OFF value)): if manual is 1, set hue value will be applied\n\n"
                + "satVal(optional; accepted values: [0.0, 10.0]; default 0.98; to reset use 1.0): if manual is 1, set saturation value will be applied\n\n"
                + "brightVal(optional; accepted values: [-255.0, 255.0]; default -2.0; to reset use 0.0): if manual is 1, set brightness value will be applied\n\n"
                + "contVal(optional; accepted values: [0.0, 10.0]; default 1.0 (OFF value)): if manual is 1, set contrast value will be applied\n\n"
                + "autogamma(optional; accepted values: {0,1}; default:0): if 1, an automatic gamma correction filter will be applied\n\n"
                + "highlight(optional; accepted values: {0,1}; default:0): if 1, an algorithm to reduce areas with high light will be applied\n\n"
                + "highlightThresh(optional: accepted values: [0,255]; default 75): if highlight is 1, it represents the search threshold for light areas; increase value if you want reduce high light\n\n"
                + "highlightStrenght(optional: accepted values: [0,500]; default 265): if highlight is 1, it represents the light reduction action on the areas found by highlightThresh; increase value if you want reduce high light\n\n"
                + "jpegquality (optional: accepted values: [75,100]; default 94): if outputfile is jpg, it represents jpeg quality compression\n\n"
                + "flipX(optional; accepted values: {0,180}; default:0): it applies horizontal flip by choosen degrees\n\n"
                + "flipY(optional; accepted values: {0,180}; default:0): it applies vertical flip by choosen degrees\n\n"
                + "xCrop(optional; accepted values: [0,maxWidth-1]; default:0): it represents starting horizontal point of cropped rectangle in original image\n\n"
                + "yCrop(optional; accepted values: [0,maxHeight-1]; default:0): it represents starting vertical point of cropped rectangle in original image\n\n"
                + "wCrop(optional; accepted values: [0,maxWidth]; default:0): it represents width of cropped rectangle in original image; if wCrop or hCrop is 0 (or greather than original width or height) crop is not applied\n\n"
                + "hCrop(optional; accepted values: [0,maxHeight]; default:0): it represents height of cropped rectangle in original image; if wCrop or hCrop is 0 (or greather than original width or height) crop is not applied\n\n"
                + "sharpMode(optional; accepted values: {1,2}; default:2): if sharp is 1, you can choose between 2 different mode; the first is applied after denoise, if is activated, and vice versa\n\n"
                + (deblur_pro > 0 ? "deblur(optional; accepted values: {0,1}; default:0): if 1, a slow and powerfull process will refocus your image\n\n" : "")
                + (deblur_pro == 1 ? "deblurVal(optional; accepted values: [0,100]; default:15): if deblur is 1, it represents the strenght of deblur algorithm\n\n" : "")+ "Go to the beginning to read all the instructions\n\n";

            // Italian text with the same structure and the same deblur_pro conditionals as the
            // English one; a parameter added to or moved in the argument parsing needs updating in
            // both strings, since each documents the positional order.
            string helpstr_it = "TorvavikLine è una utility a riga di comando che permette di migliorare le vostre foto senza dover aprire l'interfaccia grafica di Torvavik\n"
                + "Puoi in questo modo creare ad esempio il tuo personale script bat, oppure integrare l'utility nella tua applicazione/servizio web \n"
                + "Per funzionare correttamente è tuttavia necessario che Torvavik sia installato \n\n"
                + "Utilizzo Torvavik riga di comando:\n"
                + "esempio breve: TorvavikLine.exe \"C:\\Test\\image.jpg\"\n"
                + "esempio completo: TorvavikLine.exe \"C:\\Test\\image.jpg\" \"C:\\Test\\output.jpg\" 0 0 0 2400 1 0 1.9 1 0.5 1 1.0 1 1 1 1 0.0 0.98 -2.0 1.0 0 0 75 265 94 0 0 0 0 0 0 2" + (deblur_pro > 0 ? " 0" + (deblur_pro == 1 ? " 15" : "") : "") + "\n\n"
                + "TorvavikLine.exe [inputfilename] [outputfilename] [version] [rotation] [resize] [resizeMaxWidth] [denoise] [redeye] [redeyeVal] [shadow] [shadowVal] [autolevel] [autolevelVal] [autolevelMode] [sharp] [sharpVal] [manual] [hueVal] [satVal] [brightVal] [contVal] [autogamma] [highlight] [highlightThresh] [highlightStrenght] [jpegquality] [flipX] [flipY] [xCrop] [yCrop] [wCrop] [hCrop] [sharpMode]" + (deblur_pro == 1 ? " [deblur] [deblurVal]\n\n" : "\n\n")
                + "NB: come vedremo in seguito, tutti i parametri (eccetto inputfilename) sono opzionali, MA POSIZIONALI, quindi se si vuole ad esempio modificare SOLO il valore di denoise rispetto al default, è necessario impostare almeno tutti i parametri precedenti (scrivi i valori di default, come spiegato successivamente, se non li vuoi cambiare); ovviamente non avrai bisogno di impostare i parametri successivi (i valori di default saranno impostati automaticamente)\n\n\n"
                + "inputfilename (obbligatorio): percorso relativo/assoluto dell'immagine di ingresso\n\n"
                + "outputfilename (opzionale; default: inputfilename + suffisso): percorso relativo/assoluto dell'immagine filtrata di uscita. Sono accettate le estensioni jpg, png e bmp(default jpg)\n\n"
                + "version (opzionale; valori accettati:{0,1,2,3}; default:0): influenza il numero e i tipi di foto filtrate in uscita; "
                + "se il valore è 0, i settaggi sono presi dalle impostazioni dell'interfaccia di Torvavik; se è 1, sarà restituita soltanto una foto in uscita con i parametri settati (o di default) come spiegheremo successivamente; se è 2, sarà restituita soltanto una foto in uscita con i parametri settati (o di default) ma spegnendo la riduzione rumore e l'incremento nitidezza, anche se settati; se è 3, entrambe le versioni saranno restituite in uscita\n\n"
                + "rotation(opzionale; valori accettati: {0,90,180,270}; default:0): applica una rotazione dei gradi impostati\n\n"
                + "resize(opzionale; valori accettati: {0,1}; default:0): se è 1, sarà applicato i ridimensionamento della foto della larghezza stabilita nel parametro successivo\n\n"
                + "resizeMaxWidth(opzionale; valori accettati> 0; default:2400): se resize è 1, esso stabilisce la larghezza(se la foto è in landscape) o l'altezza(se la foto è in portrait) a cui sarà ridimensionata la foto\n\n"
                + "denoise(opzionale; valori accettati: {0,1}; default:1): se è 1, un potente ma lento algoritmo di riduzione rumore sarà applicato; anche se è 1, nella versione della foto filtrata con riduzione rumore e aumento nitidezza spenti, esso non sarà applicato, come descritto nel parametro 'version'" + "\n\n"
                + "redeye(opzionale; valori accettati: {0,1}; default:0): se è 1, un algoritmo automatico di rilevamento volti e riduzione occhi rossi sarà applicato" + "\n\n"
                + "redeyeVal(opzionale; valori accettati [1.5,3.0]; default 1.9): se redeye è 1, esso influenza la forza del filtro; più basso è il valore, più ampia sarà l'azione, ma potrebbe generare artefatti" + "\n\n"
                + "shadow(opzionale; valori accettati: {0,1}; default:1): se è 1, sarà applicato un algoritmo per normalizzare le ombre" + "\n\n"
                + "shadowVal(opzionale: valori accettati: [0.0,3.0]; default 0.5): se shadow è 1, esso influenza la forza del filtro ; più alto è il valore, più ampia sarà l'azione (ombre più luminose)" + "\n\n"
                + "autolevel(opzionale; valori accettati: {0,1}; default:1): se è 1, un filtro per i livelli automatici sarà applicato" + "\n\n"
                + "autolevelVal(opzionale; valori accettati: [0.5,3]; default:1.0): se autolevel è 1, influenza la forza dell'algoritmo dei livelli automatici" + "\n\n"
                + "autolevelMode(opzionale; valori accettati: {1;2,3,4}; default:1): se autolevel è 1, è possibile scegliere tra 4 algoritmi differenti" + "\n\n"
                + "sharp(opzionale; valori accettati: {0,1}; default:1): se è 1, un algoritmo per migliorare i dettagli sarà applicato; anche se è 1, nella versione della foto filtrata con riduzione rumore e aumento nitidezza spenti, esso non sarà applicato, come descritto nel parametro 'version'" + "\n\n"
                + "sharpVal(opzionale; valori accettati: {1,2,3}: default 1): se sharp è 1, esso rappresenta la forza del filtro: 1--> basso, 2--> medio, 3--> alto" + "\n\n"
                + "manuale(opzionale; valori accettati: {0,1}; default:1): se è 1, sarà applicato un aggiustamento manuale dei colori basati su tonalità, satuazione, luminosità e contrasto settati successivamente\n\n"
                + "hueVal(opzionale; valori accettati: [-180.0, 180.0]; default 0.0 (valore spento)): se manual è 1, sarà applicata questa tonalità\n\n"
                + "satVal(opzionale; valori accettati: [0.0, 10.0]; default 0.98; per spegnerlo usa 1.0): se manual è 1, sarà applicata questa saturazione\n\n"
                + "brightVal(opzionale; valori accettati: [-255.0, 255.0]; default -2.0; per spegnerlo usa 0.0): se manual è 1, sarà applicata questa luminosità\n\n"
                + "contVal(opzionale; valori accettati: [0.0, 10.0]; default 1.0(valore spento)): se manual è 1, sarà applicata questo contrasto\n\n"
                + "autogamma(opzionale; valori accettati: {0,1}; default:0): se è 1, un filtro per la correzione della gamma automatico sarà applicato\n\n"
                + "highlight(opzionale; valori accettati: {0,1}; default:0): se è 1, sarà applicato un algoritmo per ridurre le zone di alta luce\n\n"
                + "highlightThresh(opzionale: valori accettati: [0,255]; default 75): se highlight è 1, rappresenta la soglia di ricerca delle aree di luce; aumenta il valore se vuoi ridurre le zone di alta luce\n\n"
                + "highlightVal(opzionale: valori accettati: [0,500]; default 265): se highlight è 1, rappresenta l'azione di riduzione della luce sulle aree trovate da highlightThresh; aumenta il valore se vuoi ridurre le zone di alta luce\n\n"
                + "jpegquality (opzionale: valori accettati: [75,100]; default 94): se il file di output è jpg,  esso rappresenta la qualità della compressione jpeg\n\n"
                + "flipX(opzionale; valori accettati: {0,180}; default:0): applica un flip orizzontale dei gradi impostati\n\n"
                + "flipY(opzionale; valori accettati: {0,180}; default:0): applica un flip verticale dei gradi impostati\n\n"
                + "xCrop(opzionale; valori accettati: [0,larghezzaMassima - 1]; default:0): rappresenta la coordinata orizzontale del punto iniziale del rettangolo da croppare all'interno dell'immagine originale\n\n"
                + "yCrop(opzionale; valori accettati: [0,altezzaMassima - 1]; default:0): rappresenta la coordinata verticale del punto iniziale del rettangolo da croppare all'interno dell'immagine originale\n\n"
                + "wCrop(opzionale; valori accettati: [0,larghezzaMassima]; default:0): rappresenta la larghezza del rettangolo da croppare all'interno dell'immagine originale; se wCrop o hCrop è 0 (o maggiore della larghezza o altezza originale) il crop non sarà applicato\n\n"
                + "hCrop(opzionale; valori accettati: [0,altezzaMassima]; default:0): rappresenta l'altezza del rettangolo da croppare all'interno dell'immagine originale; se wCrop o hCrop è 0 (o maggiore della larghezza o altezza originale) il crop non sarà applicato\n\n"
                + "sharpMode(opzionale; valori accettati: {1;2}; default:2): se sharp è 1, è possibile scegliere tra 2 modalità differenti; il primo è applicato dopo il denoise, se abilitato, e viceversa\n\n"
                + (deblur_pro>0 ? "deblur(opzionale; valori accettati: {0,1}; default:0): se è 1, un lento e potente algoritmo rimetterà a fuoco la foto \n\n" : "")
                + (deblur_pro == 1 ? "deblurVal(opzionale; valori accettati: [0,100]; default:15): se deblur è 1, esso rappresenta l'azione di riduzione sfocatura \n\n" : "")
                + "Vai all'inizio per leggere tutte le istruzioni\n\n";
            // Help switches are matched on args[0] only, after Trim and ToLower, so "-HELP-IT"
            // also works. They are checked before args[0] is taken as a file name, so a file
            // literally named "help" cannot be processed.
            if (args[0].Trim().ToLower() == "h-it" || args[0].Trim().ToLower() == "-h-it" || args[0].Trim().ToLower() == "help-it" || args[0].Trim().ToLower() == "-help-it")
            {
                // Italian help is printed and Main returns before any argument is parsed or Filter
                // is called.
                Console.WriteLine(helpstr_it);
                return;
            }
            // English help is forced by this switch whatever the thread culture is.
            if (args[0].Trim().ToLower() == "h-en" || args[0].Trim().ToLower() == "-h-en" || args[0].Trim().ToLower() == "help-en" || args[0].Trim().ToLower() == "-help-en")
            {
                // Same early return as the Italian branch; nothing else is printed or run.
                Console.WriteLine(helpstr_en);
                return;
            }
            // Checked last, so the language-specific switches above take precedence over this
            // culture-based one.
            if (args[0].Trim().ToLower() == "h" || args[0].Trim().ToLower() == "-h" || args[0].Trim().ToLower() == "help" || args[0].Trim().ToLower() == "-help")
            {
                // The plain help switch picks the language from the current thread culture: an
                // "it" prefix gives Italian, anything else gives English.
                if(cultureCode.ToLower().StartsWith("it"))
                {
                    Console.WriteLine(helpstr_it);
                    return;
                }
                else
                {
                    Console.WriteLine(helpstr_en);
                    return;
                }
            }

            // From here on, args[0] is always treated as the input path. Positions are fixed, so
            // each index below must stay in step with the order given in the help text.
            string filename = args[0].Trim();

            //load (and check) settings in args

            if (args.Length > 1)
                outputFile = args[1].Trim();

            // version is passed to Filter unchanged; the help text says 0 defers to the GUI's
            // setting and 1 to 3 choose which filtered outputs are written.
            if (args.Length > 2)
            {
                // TryParse also writes 0 here when it fails, but the set check below runs only
                // after a successful parse, so a failed parse never reaches version.
                int vers = 0;
                // NumberStyles.None accepts only plain digits. A sign, a surrounding space or a
                // decimal point makes the parse fail, and the default is kept; for example " 1" or
                // "+1" leaves version at 0.
                if (Int32.TryParse(args[2], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out vers))
                {
                    if (vers == 0 || vers == 1 || vers == 2 || vers == 3)
                        version = vers;
                }
            }
            if (args.Length > 3)
            {
                // Same pattern as vers: the local is overwritten by TryParse and is copied out
                // only after passing the set check.
                int rot = 0;
                if (Int32.TryParse(args[3], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out rot))
                {
                    // Only the four right angles are accepted. Any other value, such as 45, keeps
                    // rotation at 0 instead of being rounded.
                    if (rot == 0 || rot == 90 || rot == 180 || rot == 270)
                        rotation = rot;
                }
            }
            if (args.Length > 4)
            {
                // Flags that default to false are switched on only by the exact text "1". Any
                // other text, such as "true" or "2", leaves them off.
                if (args[4].Trim() == "1")
                    resize = true;
            }
            // Unlike the flags, this slot is parsed with NumberStyles.None and no Trim, so "2400"
            // is accepted but " 2400" keeps the default.
            if (args.Length > 5)
            {
                int resizeMaxVal = 0;
                if (Int32.TryParse(args[5], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out resizeMaxVal))
                {
                    // Zero is rejected here, so resizeVal is always positive. NumberStyles.None
                    // already rules out negative numbers.
                    if (resizeMaxVal > 0)
                        resizeVal = resizeMaxVal;
                }
            }
            if (args.Length > 6)
            {
                // Flags that default to true are switched off only by the exact text "0". Any
                // other text leaves them on.
                if (args[6].Trim() == "0")
                    denoise = false;
            }
            // An off-by-default flag, so only the exact text "1" turns red-eye removal on.
            if (args.Length > 7)
            {
                if (args[7].Trim() == "1")
                    redeye = true;
            }
            if (args.Length > 8)
            {
                double redeyeValPar = 0;
                // Decimal arguments are parsed with the invariant culture, so the separator must
                // be a dot. "1,9" fails and keeps 1.9 even on an Italian system. Exponents and
                // thousands separators are also rejected.
                if (Double.TryParse(args[8], System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out redeyeValPar))
                {
                    // Both bounds are inclusive: 1.5 and 3.0 are accepted, 1.49 is not.
                    if (redeyeValPar >= 1.5 && redeyeValPar <= 3.0)
                        redeyeVal = redeyeValPar;
                }
            }
            // On by default; only "0" turns shadow normalisation off.
            if (args.Length > 9)
            {
                if (args[9].Trim() == "0")
                    shadow = false;
            }
            // Range 0.0..3.0 inclusive. Because AllowLeadingSign is set, "-0.5" parses but then
            // fails the lower bound and keeps 0.5.
            if (args.Length > 10)
            {
                double shadowValPar = 0;
                if (Double.TryParse(args[10], System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out shadowValPar))
                {
                    if (shadowValPar >= 0.0 && shadowValPar <= 3.0)
                        shadowVal = shadowValPar;
                }
            }
            // On by default; any text other than "0", including "false", leaves autolevel on.
            if (args.Length > 11)
            {
                if (args[11].Trim() == "0")
                    autolevel = false;
            }
            // Range 0.5..3.0 inclusive; for example 0.4 parses but keeps 1.0, and "1" without a
            // decimal point is accepted as 1.0.
            if (args.Length > 12)
            {
                double autolevelValPar = 0;
                if (Double.TryParse(args[12], System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out autolevelValPar))
                {
                    if (autolevelValPar >= 0.5 && autolevelValPar <= 3.0)
                        autolevelVal = autolevelValPar;
                }
            }
            if (args.Length > 13)
            {
                int autolevelModeValPar = 0;
                if (Int32.TryParse(args[13], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out autolevelModeValPar))
                {
                    // Mode 1 is the default, so only 2, 3 and 4 need to be copied. Passing 1 or an
                    // invalid value both leave autolevelMode at 1.
                    if (autolevelModeValPar == 2 || autolevelModeValPar == 3 || autolevelModeValPar == 4)
                        autolevelMode = autolevelModeValPar;
                }
            }
            // Index 14 sets sharp, and index 16 below sets manual.
            if (args.Length > 14)
            {
                // On by default; only "0" turns sharpening off. The help text states that version
                // 2 leaves it off anyway.
                if (args[14].Trim() == "0")
                    sharp = false;
            }
            // sharpVal accepts only 1, 2 or 3; 0 or 4 keeps 1.
            if (args.Length > 15)
            {
                // Parsed whether or not sharp is on, so it is always passed to Filter.
                int sharpValPar = 0;
                if (Int32.TryParse(args[15], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out sharpValPar))
                {
                    if (sharpValPar == 1 || sharpValPar == 2 || sharpValPar == 3)
                        sharpVal = sharpValPar;
                }
            }
           
            // On by default. When it stays on, the four values that follow are the manual
            // adjustments, and their defaults are not all neutral.
            if (args.Length > 16)
            {
                if (args[16].Trim() == "0")
                    manual  = false;
            }
            if (args.Length > 17)
            {
                double hueValPar = 0;
                if (Double.TryParse(args[17], System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out hueValPar))
                {
                    // The integer bounds are compared as doubles, so both -180.0 and 180.0 are
                    // accepted.
                    if (hueValPar >= -180 && hueValPar <= 180)
                        hueVal = hueValPar;
                }
            }
            // Range 0.0..10.0 inclusive; for example 10.5 parses but keeps 0.98.
            if (args.Length > 18)
            {
                double satValPar = 0;
                if (Double.TryParse(args[18], System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out satValPar))
                {
                    if (satValPar >= 0.0 && satValPar <= 10.0)
                        satVal = satValPar;
                }
            }
            // Negative brightness needs AllowLeadingSign, which the parse sets, so "-2.0" is
            // accepted; -256 parses but fails the range and keeps -2.0.
            if (args.Length > 19)
            {
                double brightValPar = 0;
                if (Double.TryParse(args[19], System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out brightValPar))
                {
                    if (brightValPar >= -255.0 && brightValPar <= 255.0)
                        brightVal = brightValPar;
                }
            }
            // Range 0.0..10.0 inclusive; the help text gives 1.0 as the neutral value.
            if (args.Length > 20)
            {
                double contValPar = 0;
                if (Double.TryParse(args[20], System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out contValPar))
                {
                    if (contValPar >= 0.0 && contValPar <= 10.0)
                        contVal = contValPar;
                }
            }
            // Off by default; only "1" turns automatic gamma on.
            if (args.Length > 21)
            {
                if (args[21].Trim() == "1")
                    autogamma = true;
            }
            // Off by default; only "1" turns highlight reduction on, while the two values after it
            // are parsed either way.
            if (args.Length > 22)
            {
                if (args[22].Trim() == "1")
                    highlight = true;
            }
            if (args.Length > 23)
            {
                int highlightThreshPar = 0;
                if (Int32.TryParse(args[23], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out highlightThreshPar))
                {
                    // Only the upper bound can reject a value here, because NumberStyles.None has
                    // already excluded negative numbers.
                    if (highlightThreshPar >= 0 && highlightThreshPar <= 255)
                        highlightThresh = highlightThreshPar;
                }
            }
            // Range 0..500 inclusive; for example 501 keeps 265, and "-5" fails to parse under
            // NumberStyles.None.
            if (args.Length > 24)
            {
                int highlightStrenghtPar = 0;
                if (Int32.TryParse(args[24], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out highlightStrenghtPar))
                {
                    if (highlightStrenghtPar >= 0 && highlightStrenghtPar <= 500)
                        highlightStrenght = highlightStrenghtPar;
                }
            }
            if (args.Length > 25)
            {
                int jpegqualityPar = 0;
                if (Int32.TryParse(args[25], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out jpegqualityPar))
                {
                    // The quality range is 75..100 inclusive. For example, 60 keeps 94 rather than
                    // being clamped to 75.
                    if (jpegqualityPar >= 75 && jpegqualityPar <= 100)
                        jpegquality = jpegqualityPar;
                }
            }
            // Positioned after jpegquality on the command line, while Filter receives the flips
            // before the crop values and quality; the index here must follow the help order, not
            // Filter's order.
            if (args.Length > 26)
            {
                int flipXPar = 0;
                if (Int32.TryParse(args[26], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out flipXPar))
                {
                    // A flip is given as 0 or 180 degrees only. A value of 90 keeps the flip at 0.
                    if (flipXPar == 0 || flipXPar == 180)
                        flipX = flipXPar;
                }
            }
            // Same 0-or-180 rule as flipX.
            if (args.Length > 27)
            {
                int flipYPar = 0;
                if (Int32.TryParse(args[27], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out flipYPar))
                {
                    if (flipYPar == 0 || flipYPar == 180)
                        flipY = flipYPar;
                }
            }
            if (args.Length > 28)
            {
                int xCropPar = 0;
                if (Int32.TryParse(args[28], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out xCropPar))
                {
                    // Crop values are checked here only for being non-negative. Nothing in this
                    // method compares them against the image size.
                    if (xCropPar >= 0)
                        xCrop = xCropPar;
                }
            }
            // As with xCrop, the >= 0 test cannot reject a parsed value; a digit string too large
            // for Int32, such as "99999999999", fails TryParse and keeps 0.
            if (args.Length > 29)
            {
                int yCropPar = 0;
                if (Int32.TryParse(args[29], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out yCropPar))
                {
                    if (yCropPar >= 0)
                        yCrop = yCropPar;
                }
            }
            // The help text states that a width of 0, or one larger than the image, leaves the
            // image uncropped.
            if (args.Length > 30)
            {
                int wCropPar = 0;
                if (Int32.TryParse(args[30], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out wCropPar))
                {
                    if (wCropPar >= 0)
                        wCrop = wCropPar;
                }
            }
            // Paired with wCrop: per the help text, either one being 0 leaves the image uncropped.
            if (args.Length > 31)
            {
                int hCropPar = 0;
                if (Int32.TryParse(args[31], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out hCropPar))
                {
                    if (hCropPar >= 0)
                        hCrop = hCropPar;
                }
            }
            if (args.Length > 32)
            {
                int sharpModePar = 0;
                if (Int32.TryParse(args[32], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out sharpModePar))
                {
                    // Mode 2 is the default, so only 1 needs to be copied. Any other value keeps
                    // 2.
                    if (sharpModePar == 1)
                        sharpMode = sharpModePar;
                }
            }
            // Off by default; only "1" turns deblur on. The flag goes to Filter alongside
            // deblur_pro, which comes from configuration rather than from the command line.
            if (args.Length > 33)
            {
                if (args[33].Trim() == "1")
                    deblur = true;
            }
            // Range 0..100 inclusive; for example 150 keeps 15.
            if (args.Length > 34)
            {
                int deblurValPar = 0;
                if (Int32.TryParse(args[34], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out deblurValPar))
                {
                    if (deblurValPar >= 0 && deblurValPar <= 100)
                        deblurVal = deblurValPar;
                }
            }
            // Argument 35 is accepted and limited to 0..120 inclusive, but it is not listed in
            // either help text.
            if (args.Length > 35)
            {
                // Same integer pattern as the other slots: parsed with NumberStyles.None, so a
                // sign or space keeps the default of 80.
                int deblurSizePar = 0;
                if (Int32.TryParse(args[35], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out deblurSizePar))
                {
                    if (deblurSizePar >= 0 && deblurSizePar <= 120)
                        deblurSize = deblurSizePar;
                }
            }
            // Both strings are passed to Filter empty.
            string tempFolder = "";
            // The message below is printed only after every argument has been parsed, and just
            // before the Filter call.
            string executionPath = "";
            // This line uses the same two-letter culture test as the help, so the waiting message
            // matches the language of the plain help switch.
            if (cultureCode.ToLower().StartsWith("it"))
                Console.WriteLine("           ....................Attendi e rilassati: Torvavik sta lavorando per te............................");
            else
                Console.WriteLine("           ....................Wait and relax: Torvavik is working for you............................");
            // Read from configuration just before the call, not from the command line. In the
            // Filter call that follows, the argument order differs from the command-line order:
            // autolevelMode and sharpMode come after highlightStrenght, then the deblur values, a
            // literal true, the flips, the crop values and jpegquality, with the two empty strings
            // and the two app-setting values last.
            bool denoisePro = false;
            // bool.TryParse accepts only "true" or "false", in any case. A missing or different
            // setting leaves denoisePro false.
            bool.TryParse(ConfigurationManager.AppSettings["denoisePro"], out denoisePro);
            //run torvavik processing procedure
            Torvavik.Torvavik.Filter(filename, outputFile, version, rotation, resize, resizeVal, denoise, redeye, redeyeVal, shadow, shadowVal, autolevel, autolevelVal, sharp, sharpVal, manual, hueVal, satVal, brightVal, contVal, autogamma, highlight, highlightThresh, highlightStrenght, autolevelMode, sharpMode, deblur, deblurVal, deblurSize, true, flipX, flipY, xCrop, yCrop, wCrop, hCrop, jpegquality, tempFolder, executionPath, denoisePro, deblur_pro);

        }
    }
}
