/*
 * Opens the injector parameter file selected in the list box and sets up the test form from it.
 * The file extension picks one of three XML readers or a plain loader, and the shared record in
 * Form1.datiiniettore[0] then drives the rest of the method. After loading, it sizes the sample
 * buffer and checks the file name against the injector code. It then finds the pulse files in a
 * folder chosen by machine type, may load a pulser profile, and enables the channel buttons. Last,
 * it derives drive timings, fills labels, imports custom tests if present, and picks an image and
 * code-length text by manufacturer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {        
        /// <summary>
        /// Handles the selection of an injector file. State passes through static Form1 fields and
        /// this form's fields, so each reader must fill Form1.datiiniettore[0] before the later
        /// steps read it.
        /// </summary>
        void OpenInjectorFile(object sender, EventArgs e)
        {
            string filename = "";
            bool ret;
            bool parx_loaded;

            // With no selection there is nothing to open, so the form's current data is left as it
            // is.
            if (InjectorListBox.Text.Length <= 0)
            {
                return;
            }

            // The reset and clear calls run before any loader, so the values from the last
            // injector are gone before the new file is read.
            ResetInjectorData();
            ClearTestNames();
            filename = Application.StartupPath + "\\PARFOLDER\\" + CodeComboBox.Text + "\\" + InjectorListBox.Text;
            ret = true;
            parx_loaded = false;

            ParamDataInj pd;
            pd = new ParamDataInj();
            FileInfo f = new FileInfo(filename);

            // f.Extension holds only the last suffix. For "A.parxm" it is ".parxm", which is why
            // the three XML suffixes are told apart by exact match.
            if (f.Extension == ".parx")
            {
                Form1.datiiniettore[0].estensione_parametro = ".par";
                // The reader result is negated, so a true return makes ret false. The method then
                // stops after sizing the buffer and does not touch the pulse or button setup. Only
                // this branch sets parx_loaded, which exempts .parx files from the name check
                // below.
                ret = !pd.ReadFileXMLOpen(filename);
                LoadInjectorData();
                parx_loaded = true;
            }
            else if (f.Extension == ".parxm")
            {
                Form1.datiiniettore[0].estensione_parametro = ".par";
                ret = !pd.ReadFileXMLNew(filename, Form1.VER_C);
                LoadInjectorData();
            }
            else if (f.Extension == ".parxp")
            {
                Form1.datiiniettore[0].estensione_parametro = ".par";
                ret = !pd.ReadFileXMLPiezo(filename, Form1.VER_C);
                LoadInjectorData();
            }
            else
            {
                // parts[1] is the text after the first dot. For "ABC.par" this gives ".par", and
                // for "ABC.parx.old" it gives ".parx".
                string[] parts = InjectorListBox.Text.Split('.');
                Form1.datiiniettore[0].estensione_parametro = "." + parts[1];
                LoadInjectorData(filename);
            }

            // Zero points falls back to a fixed 1200 entries. Otherwise three entries are added,
            // so 500 points gives a 503-entry array.
            if (Form1.datiiniettore[0].Points == 0)
                data_points = new civdata[1200];
            else
                data_points = new civdata[ParamDataInj.current_InjectorData.Points + 3];

            // The file name must contain the injector code read from the file. If it does not,
            // non-.parx files are rejected and the selection is cleared. A .parx file with a
            // different name still goes on.
            if ((f.Name.Contains(Form1.datiiniettore[0].InjectorCode)) == false)
            {
                if (!parx_loaded)
                {
                    ret = false;
                    InjectorListBox.ClearSelected();
                }
            }

            if (ret == false)
            {
                return;
            }

            string file_parameter = "";
            string file_parameterX = "";
            // Only the BANCO_3D_V2015 machine reads from IMPULSATORE. Every other value of
            // Form1.MACHINE uses IMPULSATORE_GDI.
            if (Form1.MACHINE == "BANCO_3D_V2015")
            {
                file_parameter = Application.StartupPath + "\\IMPULSATORE\\" + Form1.datiiniettore[0].PulseFileName;
                file_parameterX = Application.StartupPath + "\\IMPULSATORE\\" + Form1.datiiniettore[0].NewPulseFileName;

            }
            else
            {
                file_parameter = Application.StartupPath + "\\IMPULSATORE_GDI\\" + Form1.datiiniettore[0].PulseFileName;
                file_parameterX = Application.StartupPath + "\\IMPULSATORE_GDI\\" + Form1.datiiniettore[0].NewPulseFileName;

            }

            // A failed profile load only shows a warning, and setup goes on.
            if (Form1.impulsatore == true)
            {
                if (PulserBoard.LoadCurrProfile(file_parameterX) == false)
                    MessageBox.Show(RM.GetString("pulser_v2_par"), RM.GetString("warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // PulseFileName may hold the literal text "null" or a real null, and both count as
            // missing. Without a pulser board, all six buttons are disabled and setup stops here.
            // With a board, the missing name is allowed and setup goes on.
            if (Form1.datiiniettore[0].PulseFileName == "null")
            {
                if (Form1.impulsatore == false)
                {
                    MessageBox.Show(RM.GetString("not_found_par_injector"), RM.GetString("warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    button_p1.Enabled = false;
                    button_p2.Enabled = false;
                    button_p3.Enabled = false;
                    button_p4.Enabled = false;
                    button_p5.Enabled = false;
                    button_p6.Enabled = false;
                    return;
                }
            }
            else if (Form1.datiiniettore[0].PulseFileName == null)
            {
                if (Form1.impulsatore == false)
                {
                    MessageBox.Show(RM.GetString("not_found_par_injector"), RM.GetString("warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    button_p1.Enabled = false;
                    button_p2.Enabled = false;
                    button_p3.Enabled = false;
                    button_p4.Enabled = false;
                    button_p5.Enabled = false;
                    button_p6.Enabled = false;
                    return;
                }
            }

            // Button p1 is always enabled. Five channels add p2 to p5, and six add p6. For any
            // other channel count, p2 to p6 keep whatever state they had before.
            button_p1.Enabled = true;
            if (Form1.number_of_channel == 5)
            {
                button_p2.Enabled = true;
                button_p3.Enabled = true;
                button_p4.Enabled = true;
                button_p5.Enabled = true;
            }
            else if (Form1.number_of_channel == 6)
            {
                button_p2.Enabled = true;
                button_p3.Enabled = true;
                button_p4.Enabled = true;
                button_p5.Enabled = true;
                button_p6.Enabled = true;
            }

            // LoadInjectorFile2 is called only when PulseFileName is neither "null" nor null. In
            // the pulser case, a missing name skips this load.
            if (Form1.datiiniettore[0].PulseFileName != "null")
            {
                if (Form1.datiiniettore[0].PulseFileName != null)
                {
                    LoadInjectorFile2(file_parameter);
                }
            }

            INJ_MaxInRushtime[0] = Form1.pilotaggio_inj[0].tinrush2;

            // Adds the four drive phase times into one value. Times of 10, 20, 30 and 5 give 65.
            this.INJ_microsecondi_da_togliere[0] = Form1.pilotaggio_inj[0].tslopeup + Form1.pilotaggio_inj[0].tboost + Form1.pilotaggio_inj[0].tinrush1 + Form1.pilotaggio_inj[0].tslopedw;

            InjectorTypeLabel.Text = Form1.datiiniettore[0].InjectorType;
            InjectorTypeLabel.Refresh();
            ReleaseLabel.Text = Form1.datiiniettore[0].Release;
            ReleaseLabel.Refresh();
            PilotReleaseLabel.Text = Form1.pilotaggio_inj[0].Release;
            ApplyInjectionParams();

            // foto_trovata is cleared on every successful load.
            foto_trovata = false;

            string custom_test_file = Application.StartupPath + "\\CUSTOMTEST\\" + CodeComboBox.Text + "\\" + InjectorListBox.Text + "\\CUSTOMTEST.xml";
            // Replace removes "null" anywhere in the path. A code folder named "null" turns
            // "CUSTOMTEST\null\X" into "CUSTOMTEST\\X".
            custom_test_file = custom_test_file.Replace("null", "");

            if (System.IO.File.Exists(custom_test_file))
            {
                ImportCustomTests(custom_test_file);
            }

            try
            {
                // The image is cleared first. An exception later in the block, such as a null
                // Manufacturer or a missing jpg, is swallowed and leaves the box empty or partly
                // set.
                InjectorImageBox.BackgroundImage = null;

                if (Form1.datiiniettore[0].Manufacturer.ToUpper() == "BOSCH")
                {
                    // Clears all nine Bosch feature flags before a Bosch injector is shown.
                    SetBoschEnabledFlags();

                    // The CodeType tests here and for Continental are case-sensitive. Denso
                    // upper-cases CodeType before its switch, so "dfp" matches there.
                    if (Form1.datiiniettore[0].CodeType == "VE")
                    {
                        InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.nocoding;
                    }
                    else
                    {
                        if (Form1.datiiniettore[0].ImageFileName == "null")
                        {
                            InjectorImageBox.BackgroundImage = null;
                        }
                        else
                        {
                            // The image path is the startup folder, then ImageFileName, then
                            // "_FullSize.jpg". Image.FromFile throws if that file is missing, and
                            // the catch below handles it.
                            InjectorImageBox.BackgroundImage = Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\" + Form1.datiiniettore[0].ImageFileName + "_FullSize.jpg");
                        }
                    }
                }
                if (Form1.datiiniettore[0].Manufacturer.ToUpper() == "CONTINENTAL")
                {
                    if (Form1.datiiniettore[0].CodeType == "CC4")
                    {
                            InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.c4i;
                    }
                    else  if (Form1.datiiniettore[0].CodeType == "CC3")
                    {
                        InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.c3i_20;
                    }
                    else
                        InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.c2i_16;
                }
                if (Form1.datiiniettore[0].Manufacturer.ToUpper() == "DENSO")
                {
                        string code = Form1.datiiniettore[0].CodeType.ToUpper();
                        switch (code)
                        {
                            case "DFP":
                                InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.denso_30;
                                break;
                            case "CC3":
                                InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.denso_16;
                                break;
                            case "CC4":
                                InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.denso_24;
                                break;
                            case "DFH":
                                InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.denso_22;
                                break;
                            default:
                                InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.nocoding;
                                break;
                        }
                }
                // This second Denso check runs after the switch and overrides its image. The three
                // XML branches set the extension to ".par", so only a name-derived ".parx" reaches
                // this override.
                if (Form1.datiiniettore[0].Manufacturer.ToUpper() == "DENSO")
                {
                  if (Form1.datiiniettore[0].estensione_parametro == ".parx")
                  {
                    InjectorImageBox.BackgroundImage = ZALVOTRA.Properties.Resources.nocoding;
                  }
                }
            }
            catch
            {
            }
            this.InjectorImageBox.Refresh();
            int NUMCAR = 0;
            // If reading the manufacturer throws, NUMCAR stays 0 and the text falls through to
            // "not available".
            try
            {
                if (Form1.datiiniettore[0].Manufacturer.ToUpper() == "BOSCH")
                    NUMCAR = Form1.datiiniettore[0].NumberOfCodeChars;
            }
            catch (Exception exxx)
            {
            }
            if (NUMCAR > 0)
            {
                if (Form1.datiiniettore[0].Manufacturer.ToUpper() == "BOSCH")
                {
                    // With 20 characters this reads "Bosch Injector Code: 20 chars. (incl. 2
                    // optional)". The return skips the fallback text below.
                    label2.Text = "Bosch Injector Code: " + NUMCAR.ToString() + " chars. (incl. 2 optional)";
                    return;
                }
            }
            label2.Text = "Injector Code: not available";
        }

        /// <summary>
        /// Sets all nine Bosch feature flags to false. It runs only when the manufacturer is Bosch,
        /// before the image is chosen.
        /// </summary>
        private void SetBoschEnabledFlags()
        {
            bosch_VL_enabled = false;
            bosch_VE_enabled = false;
            bosch_VE2_enabled = false;
            bosch_LL_enabled = false;
            bosch_EM_enabled = false;
            bosch_TP2_enabled = false;
            bosch_TP4_enabled = false;
            bosch_TP6_enabled = false;
            bosch_TP7_enabled = false;
        }
    }
}
