/*
 * Lets the operator set the pulser board's high voltage during a free injector test, and sets the
 * fan button's visibility from the current login. Both event handlers read shared state held on
 * Form1. The voltage prompt is shown only when a test is running, the injector under test has a
 * particular type, and the pulser is enabled on that injector's channel.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using ZALVOTRA.Properties;
using DataTable=System.Data.DataTable;
using Db4objects.Db4o;

namespace ZALVOTRA
{
    public partial class FormTestFree : System.Windows.Forms.Form
    {
        void RunInjectorTest2(object sender, EventArgs e)
        {
          if (Form1.TESTINCORSO_FREEINJ == true)
          {
            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == StringTable.cva(21853))
            {
              // If the pulser is off or assigned to another channel, no prompt appears and the
              // voltage stays unchanged.
              if (Form1.impulsatore == true && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
              {
                FormInput formInput = new FormInput();
                formInput.label_scritta.Text = StringTable.cva(21859);
                formInput.min = ConstantTable.cvd(106);
                formInput.max = ConstantTable.cvd(334);
                formInput.ShowDialog();
                // The voltage is sent only when the value is greater than -1, so a value of -1 or
                // lower leaves the board untouched.
                if (formInput.value > -1)
                  PulserBoard.SetHighVoltage((byte) formInput.value, ConstantTable.cvd(2) != 0, ConstantTable.cvd(2) != 0);
                formInput.Close();
              }
            }
          }
        }

        void UpdateButtonVisibility(object sender, EventArgs e)
        {
          // Each branch takes the visibility flag from a different constant table entry, chosen by
          // whether the login matches a looked-up string.
          if (Form1.LOGIN == StringTable.cva(21882))
          {
            buttonFan.Visible = ConstantTable.cvd(4) != 0;
          }
          else
          {
            buttonFan.Visible = ConstantTable.cvd(2) != 0;
          }
        }

        protected override void Dispose(bool disposing)
        {
          // The designer components are released only on explicit disposal, but the base class is
          // disposed in either case.
          if (disposing && components != null)
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }
    }
}
