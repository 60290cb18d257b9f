/*
 * Event handlers for the free-injection test form. The injection-mode handlers choose an injection
 * rate and a flow divisor, and while a free-injection test is running they queue valve and rate
 * commands through Form1, then apply the rate locally. The chart handlers tilt the 3D view of one
 * chart area in fixed steps within bounds, but only while the chart is shown. The setpoint
 * handlers open a modal FormInput with limits, and on a value above -1 they move the matching
 * gauge knob and pass the value on. State is shared through Form1's static fields and this form's
 * INJRATE_DAUSARE.
 */
using System;
using System.Windows.Forms;

namespace ZALVOTRA
{
    /// <summary>
    /// Descrizione di riepilogo per FormTestFree
    /// </summary>
    public partial class FormTestFree : Form
    {
        /// <summary>
        /// Switches the test to the EVR-on configuration. The rate and the divisor are stored
        /// first, whatever the test state. The device is only sent commands while a free-injection
        /// test is running.
        /// </summary>
        private void RunInjectionEvrOnSequence(object sender, EventArgs e)
        {
            INJRATE_DAUSARE = IntConstants.cvd(24);
            // TEST_FLOWDIVISOR is a static field on Form1, so this changes the divisor for every
            // reader of Form1, not just this form.
            Form1.TEST_FLOWDIVISOR = IntConstants.dfi(9);

            // When no free-injection test is running, the handler only records the new rate and
            // divisor. Nothing is queued, and the injector is not updated.
            if (Form1.TESTINCORSO_FREEINJ)
            {
                // The commands are queued in this order: first the EVD state, then
                // SET_INJECTION_RATE joined to the rate by a comma, then the EVR state. Reordering
                // these calls changes the sequence the device receives.
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_OFF);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_INJECTION_RATE + "," + INJRATE_DAUSARE);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_ON);
                // The local injector update runs after the three commands are queued, using the
                // same INJRATE_DAUSARE that went into the rate command.
                SetInjectorRate(INJRATE_DAUSARE);
            }
        }

        /// <summary>
        /// Uses its own rate and divisor constants. It sends EVD on and EVR off, the reverse of
        /// RunInjectionEvrOnSequence.
        /// </summary>
        private void RunInjectionEvrOffSequence(object sender, EventArgs e)
        {
            INJRATE_DAUSARE = IntConstants.cvd(80);
            Form1.TEST_FLOWDIVISOR = IntConstants.dfi(52);

            if (Form1.TESTINCORSO_FREEINJ)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_INJECTION_RATE + "," + INJRATE_DAUSARE);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                SetInjectorRate(INJRATE_DAUSARE);
            }
        }

        /// <summary>
        /// Sends the same EVD-on, rate, EVR-off sequence as RunInjectionEvrOffSequence. It uses the
        /// rate and divisor constants of RunInjectionEvrOnSequence.
        /// </summary>
        private void RunInjectionEvdOnSequence(object sender, EventArgs e)
        {
            INJRATE_DAUSARE = IntConstants.cvd(24);
            Form1.TEST_FLOWDIVISOR = IntConstants.dfi(9);

            if (Form1.TESTINCORSO_FREEINJ)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_INJECTION_RATE + "," + INJRATE_DAUSARE);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                SetInjectorRate(INJRATE_DAUSARE);
            }
        }

        /// <summary>
        /// Same command order as the handlers above, with its own rate and divisor constants.
        /// </summary>
        private void RunInjectionEvdOnEvrOffSequence(object sender, EventArgs e)
        {
            INJRATE_DAUSARE = IntConstants.cvd(42);
            Form1.TEST_FLOWDIVISOR = IntConstants.dfi(34);

            if (Form1.TESTINCORSO_FREEINJ)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_INJECTION_RATE + "," + INJRATE_DAUSARE);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                SetInjectorRate(INJRATE_DAUSARE);
            }
        }

        /// <summary>
        /// Despite its name, this handler queues SET_EVD_ON and SET_EVR_OFF, exactly as the
        /// handlers above do. Only its rate and divisor constants differ.
        /// </summary>
        private void RunInjectionEvdOffSequence(object sender, EventArgs e)
        {
            INJRATE_DAUSARE = IntConstants.cvd(23);
            Form1.TEST_FLOWDIVISOR = IntConstants.dfi(53);

            if (Form1.TESTINCORSO_FREEINJ)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_INJECTION_RATE + "," + INJRATE_DAUSARE);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                SetInjectorRate(INJRATE_DAUSARE);
            }
        }

        /// <summary>
        /// Same EVD-on, rate, EVR-off sequence, with its own rate and divisor constants.
        /// </summary>
        private void RunInjectionEvdOnRateSequence(object sender, EventArgs e)
        {
            INJRATE_DAUSARE = IntConstants.cvd(17);
            Form1.TEST_FLOWDIVISOR = IntConstants.dfi(54);

            if (Form1.TESTINCORSO_FREEINJ)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_INJECTION_RATE + "," + INJRATE_DAUSARE);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                SetInjectorRate(INJRATE_DAUSARE);
            }
        }

        /// <summary>
        /// Raises the X tilt of one chart area by a fixed step. Nothing happens while the chart is
        /// hidden.
        /// </summary>
        private void IncreaseChartXAngle(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                // The step is applied only if the result stays at or below the upper bound. Near
                // the bound a click therefore does nothing, rather than moving to the bound.
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle + IntConstants.cvd(12) <= IntConstants.cvd(115))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle += IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Mirror of IncreaseChartXAngle. The angle is lowered only if the result stays at or above
        /// the lower bound.
        /// </summary>
        private void DecreaseChartXAngle(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle - IntConstants.cvd(12) >= IntConstants.cvd(2))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle -= IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Same step and upper bound as the X-angle handler, applied to YAngle.
        /// </summary>
        private void IncreaseChartYAngle(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle + IntConstants.cvd(12) <= IntConstants.cvd(115))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle += IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Lowers YAngle by the same step, keeping it at or above the same lower bound.
        /// </summary>
        private void DecreaseChartYAngle(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle - IntConstants.cvd(12) >= IntConstants.cvd(2))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle -= IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Same chart area, step and bounds as IncreaseChartXAngle.
        /// </summary>
        private void NudgeChartXAngleUp(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle + IntConstants.cvd(12) <= IntConstants.cvd(115))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle += IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Same check and step as DecreaseChartXAngle.
        /// </summary>
        private void NudgeChartXAngleDown(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle - IntConstants.cvd(12) >= IntConstants.cvd(2))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.XAngle -= IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Same check and step as IncreaseChartYAngle.
        /// </summary>
        private void NudgeChartYAngleUp(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle + IntConstants.cvd(12) <= IntConstants.cvd(115))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle += IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Same check and step as DecreaseChartYAngle.
        /// </summary>
        private void NudgeChartYAngleDown(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                if (chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle - IntConstants.cvd(12) >= IntConstants.cvd(2))
                {
                    chart1.ChartAreas[IntConstants.cvd(2)].Area3DStyle.YAngle -= IntConstants.cvd(12);
                }
            }
        }

        /// <summary>
        /// Asks for the first pump's pressure setpoint. The limits depend on the pump equipment,
        /// and an OPTWIND-specific adjustment is made before the value is applied.
        /// </summary>
        private void EditPumpPressureSetpoint1(object sender, EventArgs e)
        {
            FormInput formInput = new FormInput();
            // The comparison is an exact, case-sensitive string match, so any other equipment
            // string takes the else branch.
            if (Form1.datipompa.PumpEquipment == "OPTWIND")
            {
                formInput.min = IntConstants.cvd(68);
                formInput.max = IntConstants.cvd(54);
            }
            else
            {
                formInput.min = IntConstants.cvd(2);
                formInput.max = IntConstants.cvd(54);
            }
            // The prompt shows the limits assigned just above, so the label and the limits stay in
            // step.
            formInput.label_scritta.Text = "" + "INSERISCI VALORE \r\n" + "min: " + formInput.min + "\r\nMAX: " + formInput.max + "";

            // ShowDialog blocks until the dialog closes, so formInput.value is read only after the
            // user has finished.
            formInput.ShowDialog();

            // The code treats a value of -1 or lower as no value entered, and then leaves both the
            // gauge and the pump unchanged.
            if (formInput.value > -1)
            {
                // For OPTWIND equipment, any entry below cvd(54) is replaced by cvd(68) before it
                // reaches the gauge and the duty-cycle update.
                if (Form1.datipompa.PumpEquipment == "OPTWIND" && formInput.value < IntConstants.cvd(54))
                {
                    formInput.value = IntConstants.cvd(68);
                }
                // The knob is set before UpdatePump1DutyCycle, so the gauge shows the value that
                // was applied, including the OPTWIND replacement.
                gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = formInput.value;
                UpdatePump1DutyCycle(formInput.value);
            }

            // The dialog is closed in every case, whether or not a value was accepted.
            formInput.Close();
        }

        /// <summary>
        /// Pump 2 version of the setpoint dialog. It always uses the fixed limits, with no
        /// equipment check.
        /// </summary>
        private void EditPumpPressureSetpoint2(object sender, EventArgs e)
        {
            FormInput formInput = new FormInput();
            
            formInput.min = IntConstants.cvd(2);
            formInput.max = IntConstants.cvd(54);
            formInput.label_scritta.Text = "" + "INSERISCI VALORE \r\n" + "min: " + formInput.min + "\r\nMAX: " + formInput.max + "";
            
            formInput.ShowDialog();

            if (formInput.value > -1)
            {
                gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = formInput.value;
                UpdatePump2DutyCycle(formInput.value);
            }

            formInput.Close();
        }

        /// <summary>
        /// Sets a speed setpoint for gaugerpm and starts the speed test. The upper limit is read
        /// from Form1.MAX_SPEED each time the dialog opens.
        /// </summary>
        private void EditPumpSpeedSetpoint1(object sender, EventArgs e)
        {
            FormInput formInput = new FormInput();
            formInput.min = IntConstants.cvd(2);
            // The label's minimum is the literal text "min: 0", not formInput.min.
            formInput.label_scritta.Text = "" + "INSERISCI VALORE \r\n" + "min: 0" + "\r\nMAX: " + Form1.MAX_SPEED + "";
            formInput.max = Form1.MAX_SPEED;
            formInput.ShowDialog();

            if (formInput.value > -1)
            {
                gaugerpm.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = formInput.value;
                StartPumpSpeedTest(formInput.value);
            }
            formInput.Close();
        }

        /// <summary>
        /// Rail pressure setpoint, with maxRailBar as the upper limit. Only accepted values go to
        /// SetPressure.
        /// </summary>
        private void EditRailPressureSetpoint(object sender, EventArgs e)
        {
            FormInput formInput = new FormInput();
            formInput.min = IntConstants.cvd(2);
            // maxRailBar is read when the dialog opens, so the limit reflects its value at that
            // moment.
            formInput.max = maxRailBar;
            formInput.label_scritta.Text = "" +"INSERISCI VALORE \r\n" + "min: 0 \r\nMAX: " + maxRailBar + "";
            
            formInput.ShowDialog();
            if (formInput.value > -1)
            {
                gaugerailbar.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = formInput.value;
                SetPressure(formInput.value);
            }
            formInput.Close();
        }

        /// <summary>
        /// Same flow as EditPumpSpeedSetpoint1, but it moves the gaugerpm2 knob. It still calls the
        /// same StartPumpSpeedTest.
        /// </summary>
        private void EditPumpSpeedSetpoint2(object sender, EventArgs e)
        {
            FormInput formInput = new FormInput();
            formInput.min = IntConstants.cvd(2);
            
            
            formInput.max = Form1.MAX_SPEED;
            formInput.label_scritta.Text = "" + "INSERISCI VALORE \r\n" + "min: 0" + "\r\nMAX: " + Form1.MAX_SPEED + "";
            
            formInput.ShowDialog();
            if (formInput.value > -1)
            {
                gaugerpm2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = formInput.value;
                StartPumpSpeedTest(formInput.value);
            }
            formInput.Close();
        }

    }
}
