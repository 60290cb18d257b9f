/*
 * Fills the injector preset list from the Defaults subfolder named by the code combo box, reads
 * drive parameters from an XML stream, and copies resistance, impedance and capacitance values out
 * of the five note fields of the first entry of Form1.pilotaggio_inj. RefreshFileList shows bare
 * file names grouped by kind before the list is sorted, and it overwrites the shared estensione
 * field as it goes. DeserializeStreamParam does not touch the list or the form.
 * ApplyInjectionParams edits the shared Form1 entry in place.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZALVOTRA;


namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Popola l'elenco della directory da cui prelevare la pre-impostazione dell'iniettore.
        /// </summary>
        private void RefreshFileList(object sender, EventArgs e)
        {
            // An empty code leaves the list untouched; only the text box is cleared at the end.
            string g = CodeComboBox.Text;
            if (g != "")
            {
                g = Application.StartupPath + @"\Defaults\" + g;
                InjectorListBox.Items.Clear();
                // A missing folder leaves the list empty and the text box cleared.
                if (!Directory.Exists(g))
                {
                    textBox_inj.Clear();
                    return;
                }
                // Every path returned by GetFiles starts with g plus one separator, so the name is
                // the text after index o. Example: a folder path of 20 characters and a file path
                // of 30 give n = 9, taken from index 21.
                int o = g.Length;
                int n;
                estensione = "*.inj";
                string[] di = Directory.GetFiles(g, estensione);
                foreach (string f in di)
                {
                    n = f.Length - o - 1;
                    InjectorListBox.Items.Add(f.Substring(o + 1, n));
                }

                //virtual
                estensione = "*vinj";
                // The pattern has no dot before vinj; the EndsWith check below repeats the test on
                // the name ending without regard to case.
                string[] di_virt = Directory.GetFiles(g, estensione);
                //per gli iniettori virtuali, creo una lista temporanea per contenere nella listbox originale solo
                //quelli che non variano dai defaults fisicamente presenti
                string temp = "";
                n = 0;
                foreach (string x in di_virt)
                {
                    n = x.Length - o - 1;
                    bool carica_virt = true;

                    // A virtual file is skipped when its name equals an item already listed with
                    // that item's last character dropped. The items compared are the .inj names
                    // and any virtual names added earlier in this loop.
                    foreach (string y in InjectorListBox.Items)
                    {
                        temp = y.Substring(0, y.Length);
                        if (x.Substring(o + 1, n) == temp.Substring(0, temp.Length - 1))
                            carica_virt = false;
                    }
                    if (carica_virt == true)
                    {
                        if (x.EndsWith("vinj", StringComparison.OrdinalIgnoreCase))
                            InjectorListBox.Items.Add(x.Substring(o + 1, n));
                    }
                }

                //virtualdinamici
                estensione = "*.vindinj";
                n = 0;
                // Virtual dynamic files are added without any duplicate check.
                string[] di_virtdin = Directory.GetFiles(g, estensione);
                foreach (string f in di_virtdin)
                {
                    n = f.Length - o - 1;
                    InjectorListBox.Items.Add(f.Substring(o + 1, n));
                }

                //XML
                if (Form1.XML_ENABLED)
                {
                    // XML presets are listed only when Form1.XML_ENABLED is set. The catch-all
                    // loop below skips .xml either way, so with the flag off they never appear.
                    estensione = "*.xml";
                    n = 0;
                    string[] di1 = Directory.GetFiles(g, estensione);
                    foreach (string f1 in di1)
                    {
                        n = f1.Length - o - 1;
                        InjectorListBox.Items.Add(f1.Substring(o + 1, n));
                    }
                }
                //FinXML

                estensione = "*.*";
                n = 0;
                // Files with any other extension are added here. The kinds handled above are
                // skipped so that none of them is listed twice.
                string[] di2 = Directory.GetFiles(g, estensione);
                foreach (string f2 in di2)
                {
                    string ext = Path.GetExtension(f2).ToLowerInvariant();
                    if (ext == ".inj" || ext == ".vindinj" || ext == ".xml" || f2.EndsWith("vinj", StringComparison.OrdinalIgnoreCase))
                        continue;
                    n = f2.Length - o - 1;
                    InjectorListBox.Items.Add(f2.Substring(o + 1, n));

                }
                // Setting Sorted reorders all items alphabetically, so the grouping by kind above
                // does not carry over into the display.
                InjectorListBox.Sorted = true;
            }
            textBox_inj.Clear();
        }

        /// <summary>
        /// Deserializza dallo stream la struttura dei parametri di pilotaggio.
        /// </summary>
        /// <param name="stream">lo stream contenente i parametri in formato XML</param>
        public ParamData DeserializeStreamParam(MemoryStream stream)
        {

            XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(ParamData));
            System.IO.Stream file = stream;
            XmlReaderSettings settings = new XmlReaderSettings();
            // Any DTD is ignored and no resolver is set, so no external entities or documents are
            // fetched while reading.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            // Reading starts at the stream's current position. Disposing the XmlReader leaves the
            // MemoryStream open for the caller, since CloseInput defaults to false. Malformed XML
            // makes Deserialize throw to the caller.
            using (XmlReader xmlReader = XmlReader.Create(file, settings))
            {
                ParamData inj = (ParamData)reader.Deserialize(xmlReader);
                return inj;
            }
        }

        /// <summary>
        /// Applica al pilotaggio i valori di resistenza, impedenza e capacità indicati nelle note.
        /// </summary>
        private void ApplyInjectionParams()
        {
            // The notes N1 to N5 are checked in turn. A note longer than five characters whose
            // first five are exactly ires=, cres= or vcap= sets resistenza, impedenza or capacita
            // to the rest of its text. Example: vcap=4.7 sets capacita to 4.7.
            string i = Form1.pilotaggio_inj[0].N1;
            if (i != null)
            {
                // A note of exactly five characters, such as ires= with no value, is ignored, and
                // prefixes are matched case-sensitively.
                if (i.Length > 5)
                {
                    if (i.Substring(0, 5) == "ires=")
                        Form1.pilotaggio_inj[0].resistenza = i.Substring(5);
                    if (i.Substring(0, 5) == "cres=")
                        Form1.pilotaggio_inj[0].impedenza = i.Substring(5);
                    if (i.Substring(0, 5) == "vcap=")
                        Form1.pilotaggio_inj[0].capacita = i.Substring(5);
                }
            }
            // Notes are read in order, so a later note with the same prefix overwrites the value
            // set by an earlier one.
            i = Form1.pilotaggio_inj[0].N2;
            if (i != null)
                if (i.Length > 5)
                {
                    if (i.Substring(0, 5) == "ires=")
                        Form1.pilotaggio_inj[0].resistenza = i.Substring(5);
                    if (i.Substring(0, 5) == "cres=")
                        Form1.pilotaggio_inj[0].impedenza = i.Substring(5);
                    if (i.Substring(0, 5) == "vcap=")
                        Form1.pilotaggio_inj[0].capacita = i.Substring(5);
                }
            i = Form1.pilotaggio_inj[0].N3;
            if (i != null)
                if (i.Length > 5)
                {
                    if (i.Substring(0, 5) == "ires=")
                        Form1.pilotaggio_inj[0].resistenza = i.Substring(5);
                    if (i.Substring(0, 5) == "cres=")
                        Form1.pilotaggio_inj[0].impedenza = i.Substring(5);
                    if (i.Substring(0, 5) == "vcap=")
                        Form1.pilotaggio_inj[0].capacita = i.Substring(5);
                }
            i = Form1.pilotaggio_inj[0].N4;
            if (i != null)
                if (i.Length > 5)
                {
                    if (i.Substring(0, 5) == "ires=")
                        Form1.pilotaggio_inj[0].resistenza = i.Substring(5);
                    if (i.Substring(0, 5) == "cres=")
                        Form1.pilotaggio_inj[0].impedenza = i.Substring(5);
                    if (i.Substring(0, 5) == "vcap=")
                        Form1.pilotaggio_inj[0].capacita = i.Substring(5);
                }
            // N5 is the last note checked, so its value wins over any earlier note with the same
            // prefix.
            i = Form1.pilotaggio_inj[0].N5;
            if (i != null)
                if (i.Length > 5)
                {
                    if (i.Substring(0, 5) == "ires=")
                        Form1.pilotaggio_inj[0].resistenza = i.Substring(5);
                    if (i.Substring(0, 5) == "cres=")
                        Form1.pilotaggio_inj[0].impedenza = i.Substring(5);
                    if (i.Substring(0, 5) == "vcap=")
                        Form1.pilotaggio_inj[0].capacita = i.Substring(5);
                }
        }
    }
}
