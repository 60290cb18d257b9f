/*
 * Event handlers for the free-test form: they step two pump gauges (gaugerpo1, gaugerpo2) and the
 * pilot gauge, record which injector slot is under test, and push the current readings into the
 * shared test-creation form Form1.fc. Each gauge click adjusts a knob within bounds, may copy that
 * value to the other pump gauge when the pump type matches and radio_mod_denso is checked, and
 * then sends the knob value to UpdatePump1DutyCycle or UpdatePump2DutyCycle. INIETTORE_DA_TESTARE
 * is the shared state: the slot selectors write it, and ApplyTestSettings and UpdatePilotInjection
 * use it to index per-injector data. A slot therefore has to be selected before the test is
 * applied or the pilot is stepped.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using Microsoft.Reporting.WinForms;
using System.Management;
using System.Resources;
using Dundas.Gauges.WinControl;

namespace ZALVOTRA
{
    public partial class FormTestFree : Form
    {
        #region Event
        /// <summary>
        /// Lowers the first pump gauge by one step and then refreshes pump 1's duty cycle from the
        /// knob's new position.
        /// </summary>
        private void DecreaseGaugeRpm(object sender, EventArgs e)
        {
            // In limited mode the knob goes straight to the lower limit value instead of stepping
            // down.
            if (LIMITA_0_100)
            {
                gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = IntConstants.dfj(0);
            }
            else if (Form1.datipompa.PumpEquipment != StringVault.GetString(19816))
            {
                // Steps down only if the result would not fall below the lower limit, so a click
                // at the limit leaves the knob where it is.
                if (gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value - IntConstants.dfj(1) >= IntConstants.dfj(0))
                {
                    Knob knob = gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)];
                    knob.Value = knob.Value - IntConstants.dfj(1);
                }
            }
            else
            {
                // For this equipment the knob goes straight to the scale's own minimum rather than
                // stepping.
                gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = gaugerpo1.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Minimum;
            }
            // Links the two pump gauges for this pump type in the mode chosen by radio_mod_denso,
            // so both pumps share one setting.
            if (Form1.datipompa.PumpType == StringVault.GetString(19839))
            {
                if (radio_mod_denso.Checked)
                {
                    gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value;
                }
            }
            // The (int) cast truncates a fractional knob value; for example 12.7 is sent as 12.
            UpdatePump1DutyCycle((int)gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value);
        }

        /// <summary>
        /// Mirror of DecreaseGaugeRpm: steps up one unit, with an upper limit in place of the lower
        /// one and the scale maximum in place of the minimum.
        /// </summary>
        private void IncreaseGaugeRpm(object sender, EventArgs e)
        {
            if (LIMITA_0_100)
            {
                gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = IntConstants.dfj(4);
            }
            else if (Form1.datipompa.PumpEquipment != StringVault.GetString(19843))
            {
                // Skips the step if it would pass the upper limit, so the knob never goes past it
                // through this path.
                if (gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value + IntConstants.dfj(1) <= IntConstants.dfj(4))
                {
                    Knob knob = gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)];
                    knob.Value = knob.Value + IntConstants.dfj(1);
                }
            }
            else
            {
                gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = gaugerpo1.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum;
            }
            if (Form1.datipompa.PumpType == StringVault.GetString(19862))
            {
                if (radio_mod_denso.Checked)
                {
                    gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value;
                }
            }
            UpdatePump1DutyCycle((int)gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value);
        }

        /// <summary>
        /// Same stepping rules as DecreaseGaugeRpm, applied to the second pump gauge, but with no
        /// special equipment case.
        /// </summary>
        private void DecreaseSecondaryGauge(object sender, EventArgs e)
        {
            if (LIMITA_0_100)
            {
                gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = IntConstants.dfj(0);
            }
            else
            {
                // The candidate value is checked before the knob is touched, so a rejected step
                // changes nothing.
                double value_min = gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value - IntConstants.dfj(1);
                double limit_min = IntConstants.dfj(0);
                if (value_min >= limit_min)
                {
                    Knob knob = gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)];
                    double valueknob = knob.Value - IntConstants.dfj(1);
                    knob.Value = valueknob;
                }
            }
            // When linked, the first gauge follows the second, which is the reverse of the copy in
            // the first gauge's handlers.
            if (Form1.datipompa.PumpType == StringVault.GetString(19866))
            {
                if (radio_mod_denso.Checked)
                {
                    gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value;
                }
            }
            UpdatePump2DutyCycle((int)gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value);
        }

        /// <summary>
        /// Upper-limit counterpart of DecreaseSecondaryGauge; the result goes to pump 2's duty
        /// cycle.
        /// </summary>
        private void IncreaseSecondaryGauge(object sender, EventArgs e)
        {
            if (LIMITA_0_100)
            {
                gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = IntConstants.dfj(4);
            }
            else
            {
                double value_max = gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value + IntConstants.dfj(1);
                double limit_max = IntConstants.dfj(4);
                if (value_max <= limit_max)
                {
                    Knob knob = gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)];
                    double valueknob = knob.Value + IntConstants.dfj(1);
                    knob.Value = valueknob;
                }
            }
            if (Form1.datipompa.PumpType == StringVault.GetString(19870))
            {
                if (radio_mod_denso.Checked)
                {
                    gaugerpo1.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value = gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value;
                }
            }
            UpdatePump2DutyCycle((int)gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value);
        }

        /// <summary>
        /// Guard so ApplyTestSettings runs only once a valid injector slot has been selected,
        /// because it indexes Form1.datiiniettore with that slot.
        /// </summary>
        private void ApplyTestWhenInjectorValid(object sender, EventArgs e)
        {
            if (INIETTORE_DA_TESTARE > IntConstants.cvd(2))
            {
                ApplyTestSettings();
            }
        }

        /// <summary>
        /// Copies the current setup into Form1.fc, fills its display strings, reloads it, and shows
        /// its panel.
        /// </summary>
        private void ApplyTestSettings()
        {
            // Recirculation mode sets only the measurement field; flow divisor and injection rate
            // keep their previous values.
            if (radio_ricircolo.Checked)
            {
                Form1.fc.measurement = StringVault.GetString(19874);
            }
            else
            {
                FormCreaTest fc = Form1.fc;
                string newValuefc = StringVault.GetString(19887);
                fc.measurement = newValuefc;
                // The checks are independent ifs, so if more than one direct option were checked
                // the last one would win. If none is checked, the divisor and rate stay unchanged.
                if (radio_diretta1.Checked)
                {
                    Form1.fc.flowdivisor = StringVault.GetString(19895);
                    Form1.fc.injectionrate = StringVault.GetString(19901);
                }
                if (radio_diretta2.Checked)
                {
                    Form1.fc.flowdivisor = StringVault.GetString(19909);
                    Form1.fc.injectionrate = StringVault.GetString(19915);
                }
                if (radio_diretta3.Checked)
                {
                    Form1.fc.flowdivisor = StringVault.GetString(19923);
                    Form1.fc.injectionrate = StringVault.GetString(19929);
                }
            }
            // Convert.ToInt32 rounds a fractional indicator reading to the nearest integer, with
            // halves going to even, unlike the truncating casts in the gauge handlers.
            Form1.fc.flussonominale = Form1.FLUSSO_INJ;
            Form1.fc.motore = Convert.ToInt32(label_rpm2.NumericIndicators[IntConstants.cvd(2)].Value);
            Form1.fc.pressione = Convert.ToInt32(label_bar2.NumericIndicators[IntConstants.cvd(2)].Value);
            Form1.fc.totalpulse = Convert.ToSingle(label_pilot.NumericIndicators[IntConstants.cvd(2)].Value);
            // For this injector type the pulse cannot be shorter than the sum of the slope-down
            // and slope-up times.
            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == StringVault.GetString(19937))
            {
                // Example: with slopes of 100 and 150, a reading of 200 is raised to 250 and the
                // delta becomes 0; a reading of 300 is kept and the delta is 50.
                if (Form1.fc.totalpulse < Form1.datiiniettore[INIETTORE_DA_TESTARE].SlopeDown + Form1.datiiniettore[INIETTORE_DA_TESTARE].SlopeUp)
                {
                    Form1.fc.totalpulse = Form1.datiiniettore[INIETTORE_DA_TESTARE].SlopeDown + Form1.datiiniettore[INIETTORE_DA_TESTARE].SlopeUp;
                }
                Form1.fc.totalpulsedelta = Form1.fc.totalpulse - (Form1.datiiniettore[INIETTORE_DA_TESTARE].SlopeDown + Form1.datiiniettore[INIETTORE_DA_TESTARE].SlopeUp);
            }
            // For this injector type the floor is OnTime instead. If the type matches neither
            // check, totalpulse is left unclamped and totalpulsedelta keeps its old value.
            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == StringVault.GetString(19942))
            {
                if (Form1.fc.totalpulse < Form1.datiiniettore[INIETTORE_DA_TESTARE].OnTime)
                {
                    Form1.fc.totalpulse = Form1.datiiniettore[INIETTORE_DA_TESTARE].OnTime;
                }
                Form1.fc.totalpulsedelta = Form1.fc.totalpulse - Form1.datiiniettore[INIETTORE_DA_TESTARE].OnTime;
            }
            // Each display string is a shared prefix, the value formatted and with a substring
            // removed, and a unit-specific suffix.
            Form1.fc.nominalflow = StringVault.GetString(19948) + Form1.FLUSSO_INJ.ToString(StringVault.GetString(19950)).Replace(StringVault.GetString(19954), "") + StringVault.GetString(19959);
            Form1.fc.motorspeed = StringVault.GetString(19948) + Convert.ToString(Form1.fc.motore) + StringVault.GetString(19966);
            Form1.fc.flowrange = StringVault.GetString(19948) + Convert.ToString(Form1.fc.numericUpDown1.Value) + StringVault.GetString(19464);
            Form1.fc.settedpressure = StringVault.GetString(19948) + Convert.ToString(Form1.fc.pressione) + StringVault.GetString(19468);
            Form1.fc.totalpulsetime = StringVault.GetString(19948) + Form1.fc.totalpulse.ToString(StringVault.GetString(19950)).Replace(StringVault.GetString(19954), "") + StringVault.GetString(19474);
            // Called last, after every field above has been assigned.
            Form1.fc.FormCreaTest_Load(null, null);
            Form1.fc.panel1.BringToFront();
        }

        /// <summary>
        /// Each slot selector only stores its slot number in INIETTORE_DA_TESTARE; nothing else
        /// happens until a later handler reads it.
        /// </summary>
        private void SelectInjectorSlot4(object sender, EventArgs e)
        {
            INIETTORE_DA_TESTARE = IntConstants.cvd(4);
        }

        private void SelectInjectorSlot1(object sender, EventArgs e)
        {
            INIETTORE_DA_TESTARE = IntConstants.cvd(1);
        }

        private void SelectInjectorSlot5(object sender, EventArgs e)
        {
            INIETTORE_DA_TESTARE = IntConstants.cvd(5);
        }

        private void SelectInjectorSlot6(object sender, EventArgs e)
        {
            INIETTORE_DA_TESTARE = IntConstants.cvd(6);
        }

        private void SelectInjectorSlot7(object sender, EventArgs e)
        {
            INIETTORE_DA_TESTARE = IntConstants.cvd(7);
        }

        private void SelectInjectorSlot8(object sender, EventArgs e)
        {
            INIETTORE_DA_TESTARE = IntConstants.cvd(8);
        }

        /// <summary>
        /// Steps the pilot gauge up one unit and writes the resulting injection timing, but only
        /// while a free-injection test is running.
        /// </summary>
        void UpdatePilotInjection(object sender, EventArgs e)
        {
            float microseconds = default;
            float slopeCorrected = default;
            bool freetest = Form1.TESTINCORSO_FREEINJ;
            if (freetest)
            {
                // The step is skipped at the upper limit, and in that case no timing is written.
                if (gaugepilot.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value + IntConstants.dfj(1) <= IntConstants.dfj(28))
                {
                    Knob knob = gaugepilot.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)];
                    knob.Value = knob.Value + IntConstants.dfj(1);
                    // Mirrors the new knob value to the pilot readout that ApplyTestSettings later
                    // reads as totalpulse.
                    label_pilot.NumericIndicators[IntConstants.cvd(2)].Value = gaugepilot.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value;
                    // The knob value is scaled by a fixed factor and reduced by the selected
                    // injector's slope-up time. It is read after the step, so it reflects the new
                    // position.
                    slopeCorrected = (float)(gaugepilot.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value * IntConstants.dfj(29) - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup);
                    // Uses the same scaled value, but subtracts the per-injector offset kept by
                    // the injector test form.
                    microseconds = (float)(gaugepilot.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value * IntConstants.dfj(29) - Form1.InjectorTestForm.INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE]);
                    // Both timing values are sent together, and only after the knob and the
                    // readout agree.
                    WriteInjectionTiming(microseconds, slopeCorrected);
                }
            }
        }
        #endregion
    }
}
