/*
 * Gates and records injector tests for the form, reading the first entry of Form1.datiiniettore as
 * shared state. It confirms that a calibration file exists for the injector's family and checks
 * the injector's manufacturer and code type against license dates compared with
 * Form1.Realdatetime. It also marks a numbered test as applied by disabling its picture, setting a
 * flag in CODIFICA_INJ, showing the apply image and checking and locking that test's list.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// The path is a plain concatenation of pathCal and the family, so pathCal must already end
        /// with any separator the path needs. On a missing file the user is told and false is
        /// returned.
        /// </summary>
        private bool ValidateCalibrationFile()
        {
            if (File.Exists(string.Concat(FormTestIniettore.pathCal, Form1.datiiniettore[0].family)))
            {
                return true;
            }
            MessageBox.Show(StringVault.GetString(41512), StringVault.GetString(41559), MessageBoxButtons.OK, (MessageBoxIcon)IntConstants.cvd(66));
            return false;
        }
        private void ConfigureTestPanel(byte testNumber)
        {
            int i;
            // The byte is promoted to int before subtracting, so testNumber 0 gives -1 rather than
            // wrapping, and it falls to the default case like any value above 6.
            switch (testNumber - 1)
            {
            // Example: testNumber 1 lands here and updates EncodingPicture4, CODIFICA_INJ[1] and
            // listBox_test1.
            case 0:
                this.EncodingPicture4.Enabled = false;
                this.CODIFICA_INJ[1] = true;
                this.EncodingPicture4.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                // Every item is checked first, and then the selection mode is set to None so the
                // finished list can no longer be selected.
                for (i = 0; i < this.listBox_test1.Items.Count; i++)
                {
                    this.listBox_test1.SetItemCheckState(i, CheckState.Checked);
                }
                this.listBox_test1.SelectionMode = SelectionMode.None;
                return;
            case 1:
                this.EncodingPicture3.Enabled = false;
                this.CODIFICA_INJ[IntConstants.cvd(1)] = true;
                this.EncodingPicture3.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                for (i = 0; i < this.listBox_test2.Items.Count; i++)
                {
                    this.listBox_test2.SetItemCheckState(i, CheckState.Checked);
                }
                this.listBox_test2.SelectionMode = SelectionMode.None;
                return;
            // Example: testNumber 3 lands here and updates EncodingPicture5 and listBox_test3. The
            // flag index comes from cvd, not from the test number.
            case 2:
                this.EncodingPicture5.Enabled = false;
                this.CODIFICA_INJ[IntConstants.cvd(5)] = true;
                this.EncodingPicture5.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                for (i = 0; i < this.listBox_test3.Items.Count; i++)
                {
                    this.listBox_test3.SetItemCheckState(i, CheckState.Checked);
                }
                this.listBox_test3.SelectionMode = SelectionMode.None;
                return;
            case 3:
                this.EncodingPicture2.Enabled = false;
                this.CODIFICA_INJ[IntConstants.cvd(6)] = true;
                this.EncodingPicture2.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                for (i = 0; i < this.listBox_test4.Items.Count; i++)
                {
                    this.listBox_test4.SetItemCheckState(i, CheckState.Checked);
                }
                this.listBox_test4.SelectionMode = SelectionMode.None;
                return;
            case 4:
                this.EncodingPicture1.Enabled = false;
                this.CODIFICA_INJ[IntConstants.cvd(7)] = true;
                this.EncodingPicture1.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                for (i = 0; i < this.listBox_test5.Items.Count; i++)
                {
                    this.listBox_test5.SetItemCheckState(i, CheckState.Checked);
                }
                this.listBox_test5.SelectionMode = SelectionMode.None;
                return;
            case 5:
                this.EncodingPicture6.Enabled = false;
                this.CODIFICA_INJ[IntConstants.cvd(8)] = true;
                this.EncodingPicture6.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                for (i = 0; i < this.listBox_test6.Items.Count; i++)
                {
                    this.listBox_test6.SetItemCheckState(i, CheckState.Checked);
                }
                this.listBox_test6.SelectionMode = SelectionMode.None;
                return;
            default:
                // Values outside 1..6 leave every control and flag unchanged.
                return;
            }
        }
        private bool IsInjectorLicensed()
        {
            // The manufacturer is uppercased before the compare and throws if it is null. The
            // match depends on the vault string's own casing.
            if (Form1.datiiniettore[0].Manufacturer.ToUpper() == StringVault.GetString(41565))
            {
                if (Form1.datiiniettore[0].CodeType == StringVault.GetString(41570) && Form1.LICENZA_C3I >= Form1.Realdatetime)
                {
                    return true;
                }
                // For this code type, the result is whether the C4I license date has not yet
                // passed Realdatetime.
                if (Form1.datiiniettore[0].CodeType == StringVault.GetString(41572))
                {
                    return Form1.LICENZA_C4I >= Form1.Realdatetime;
                }
                return true;
            }
            if (Form1.datiiniettore[0].Manufacturer.ToUpper() == StringVault.GetString(41574))
            {
                // An unexpired QR license accepts any code type. After expiry, only the code type
                // from string 41580 is still accepted.
                if (Form1.DATA_LICENZA_QR >= Form1.Realdatetime)
                {
                    return true;
                }
                return Form1.datiiniettore[0].CodeType == StringVault.GetString(41580);
            }
            // Manufacturers that match neither vault string need no license.
            return true;
        }
    }
}
