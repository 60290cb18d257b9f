/*
 * Turns the regulator knobs on the free-test form into regulator and DRVP currents, shows them on
 * the RPO indicators and queues them as one-shot board commands through
 * Form1.aggiungicomando_oneshot. impostaregolatori picks a formula from the pump's regulator type
 * and equipment. It runs that formula in a knob stage and again in an injector-test stage, then
 * queues the open-loop DRVP current and lets the DENSO step replace the displayed values, so the
 * last queued command and the last computed value win. SendDrvpCurrentIfActive sends the open-loop
 * DRVP current while a test runs, which impostaregolatori skips. SelectInjectorConfig writes
 * Form1.INJCNF from the injector under test. The methods share state only through Form1's static
 * fields and the form's gauges and labels.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Dundas.Gauges.WinControl;

namespace ZALVOTRA
{
    public partial class FormTestFree : Form
    {
        /// <summary>
        /// Four stages run in order and each may queue commands. The knob stage is gated by
        /// !TESTINCORSO_FREEPUMP, the injector-test stage by !TESTINCORSO_FREEINJ and the open-loop
        /// stage by !TESTINCORSO; the DENSO stage comes last. With neither free flag set, the first
        /// two stages both queue a current for the same channel, the second one last. A
        /// RegulatorType or PumpEquipment string that matches no case computes nothing in the first
        /// two stages.
        /// </summary>
        public void impostaregolatori()
        {
            // Both stay NaN until a path computes a current. The last current computed is written
            // to its RPO label at the end of the method, whatever estensione holds.
            Single numericValue = Single.NaN;
            Single numericValue2 = Single.NaN;

            // icr holds the nominal current with a point as decimal mark; it is sent only by the
            // open-loop stage when estensione is not OFF.
            String icr = ParseQuotedValue(Form1.datidrv.NominalCurrent.ToString());   // Corrente nominale del drv [mA]

            if (Form1.datipompa.RegulatorType == "PILOTED_BY_CURRENT")
            {
                switch (Form1.datipompa.PumpEquipment)
                {
                    // This case never sets numericValue, so it stays NaN and the final label write
                    // at the end skips label_RPO1A unless the DENSO stage sets it.
                    case "COMMON_RAIL":

                        // The two tests overlap. A knob strictly between 30 and 31, as 30.5,
                        // passes both, so both currents are queued and the label ends on
                        // SwitchingCurrent. Exactly 30 gives only SwitchingCurrent, and exactly 31
                        // gives only the injection-test current.
                        if (gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value > 30.0)
                        {
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = Form1.datipompa.I_RegulatorCurrentForInjTests;

                            if (!Form1.TESTINCORSO_FREEPUMP)
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(Form1.datipompa.I_RegulatorCurrentForInjTests, Form1.NumberFormat));
                        }

                        if (gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value < 31.0)
                        {
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = Form1.datipompa.SwitchingCurrent;

                            if (!Form1.TESTINCORSO_FREEPUMP)
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(Form1.datipompa.SwitchingCurrent, Form1.NumberFormat));
                        }

                        break;

                    case "ELECTRONIC_PUMP":

                        // Linear map of the knob: (Max−Min)/(10/v)+Min equals Min+(Max−Min)·v/10.
                        // With Max 1800, Min 200 and v 5 it gives 1600/2+200 = 1000. A knob at 0
                        // makes 10/0 positive infinity in float arithmetic, so the quotient is 0
                        // and the result is Min, not an exception.
                        numericValue = ((Form1.datipompa.MaximumRegulatorCurrent - Form1.datipompa.MinimumRegulatorCurrent) / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value)) + Form1.datipompa.MinimumRegulatorCurrent;

                        if (Form1.datipompa.estensione == "OFF")
                            label_RPO1A.NumericIndicators["num1"].Value = numericValue;

                        if (!Form1.TESTINCORSO_FREEPUMP)
                        {
                            // When rpo1_set holds a value, it replaces the knob result for both
                            // the command and the label. Commas become points and the parse uses
                            // '.' as decimal mark, so "13,3" and "13.3" both give 13.3. Text that
                            // is not a number makes Convert.ToSingle throw FormatException.
                            if (rpo1_set != null)
                            {
                                NumberFormatInfo myNFI = new NumberFormatInfo();
                                myNFI.NumberDecimalSeparator = ".";
                                numericValue = Convert.ToSingle(rpo1_set.Replace(',', '.'), myNFI);
                                Form1.PrintLog("VALORE PRESSIONE DERIVATO DA FREERAIL:" + numericValue.ToString());
                            }
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + FormatRpoValue(numericValue));
                            // This label write ignores estensione, unlike the one above it.
                            label_RPO1A.NumericIndicators["num1"].Value = numericValue;
                        }
                        break;

                    case "UNIT_PUMP":

                        // Scales from zero as Max·v/10, so Max 2000 and v 3 give 600. Rail 1's
                        // knob feeds the DRVP command here, and rail 2's knob feeds the RPO
                        // command below.
                        numericValue = Form1.datipompa.MaximumRegulatorCurrent / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value);

                        if (Form1.datipompa.estensione == "OFF")
                            label_RPO1A.NumericIndicators["num1"].Value = numericValue;

                        if (!Form1.TESTINCORSO_FREEPUMP)
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + System.Convert.ToString(numericValue, Form1.NumberFormat));

                        // ------------------------------

                        numericValue2 = Form1.datipompa.MaximumRegulatorCurrent / (10.0F / (Single)gaugerpo2.CircularGauges["gauge1"].Knobs["i"].Value);

                        if (Form1.datipompa.estensione == "OFF")
                            label_RPO2A.NumericIndicators["num1"].Value = numericValue2;

                        if (!Form1.TESTINCORSO_FREEPUMP)
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(numericValue2, Form1.NumberFormat));
                        break;
                }

            }

            // ***************************************************************
            // INVERTO I COMPORTAMENTI DEI KNOBS E DEI VALORI DI TENSIONE
            // ***************************************************************

            if (Form1.datipompa.RegulatorType == "PILOTED_BY_VOLTAGE")
            {
                String appp = Form1.datipompa.PumpEquipment;

                // Voltage-driven regulators reverse the knob direction: raising the knob lowers
                // the current in the scaled cases.
                switch (appp)
                {
                    // COMMON_RAIL is handled exactly as in current mode; only the scaled cases are
                    // inverted.
                    case "COMMON_RAIL":

                        if (gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value > 30.0)
                        {
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = Form1.datipompa.I_RegulatorCurrentForInjTests;

                            if (!Form1.TESTINCORSO_FREEPUMP)
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(Form1.datipompa.I_RegulatorCurrentForInjTests, Form1.NumberFormat));
                        }

                        if (gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value < 31.0)
                        {
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = Form1.datipompa.SwitchingCurrent;

                            if (!Form1.TESTINCORSO_FREEPUMP)
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(Form1.datipompa.SwitchingCurrent, Form1.NumberFormat));
                        }

                        break;

                    case "ELECTRONIC_PUMP":
                        // Inverted map: Max−(Max−Min)·v/10. With Max 1800, Min 200 and v 2 this
                        // gives 1800−320 = 1480. A knob at 0 gives Max, and a knob at 10 gives
                        // Min.
                        numericValue = ((Form1.datipompa.MaximumRegulatorCurrent - Form1.datipompa.MinimumRegulatorCurrent) / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value));
                        numericValue = Form1.datipompa.MaximumRegulatorCurrent - numericValue;

                        if (Form1.datipompa.estensione == "OFF")
                            label_RPO1A.NumericIndicators["num1"].Value = numericValue;

                        if (!Form1.TESTINCORSO_FREEPUMP)
                        {
                            if (rpo1_set != null)
                            {
                                NumberFormatInfo myNFI = new NumberFormatInfo();
                                myNFI.NumberDecimalSeparator = ".";
                                // Same rpo1_set override as in current mode; the parsed value is
                                // sent as is, without inversion.
                                numericValue = (float)Convert.ToSingle(rpo1_set.Replace(',', '.'), myNFI);
                                Form1.PrintLog("VALORE PRESSIONE DERIVATO DA FREERAIL:" + numericValue.ToString());
                            }
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + FormatRpoValue(numericValue));
                            label_RPO1A.NumericIndicators["num1"].Value = numericValue;
                        }
                        break;

                    case "UNIT_PUMP":

                        // Max−Max·v/10, so a knob at 0 sends Max and a knob at 10 sends 0; Max
                        // 2000 with v 3 gives 1400.
                        numericValue = Form1.datipompa.MaximumRegulatorCurrent / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value);
                        numericValue = Form1.datipompa.MaximumRegulatorCurrent - numericValue;

                        if (Form1.datipompa.estensione == "OFF")
                            label_RPO1A.NumericIndicators["num1"].Value = numericValue;

                        if (!Form1.TESTINCORSO_FREEPUMP)
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + System.Convert.ToString(numericValue, Form1.NumberFormat));

                        // ------------------------------

                        numericValue2 = Form1.datipompa.MaximumRegulatorCurrent / (10.0F / (Single)gaugerpo2.CircularGauges["gauge1"].Knobs["i"].Value);
                        // Rail 2 is inverted the same way from its own knob and sent on the RPO
                        // command.
                        numericValue2 = Form1.datipompa.MaximumRegulatorCurrent - numericValue2;

                        if (Form1.datipompa.estensione == "OFF")
                            label_RPO2A.NumericIndicators["num1"].Value = numericValue2;

                        if (!Form1.TESTINCORSO_FREEPUMP)
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(numericValue2, Form1.NumberFormat));

                        break;
                }

            }

            // Injector-test stage. When both free flags are clear, it queues its currents after
            // the knob stage, so the board ends on these values. Its own commands ignore
            // TESTINCORSO_FREEPUMP.
            if (!Form1.TESTINCORSO_FREEINJ)
            {
                if (Form1.datipompa.RegulatorType == "PILOTED_BY_CURRENT")
                {
                    switch (Form1.datipompa.PumpEquipment)
                    {
                        case "COMMON_RAIL":

                            // COMMON_RAIL here ignores the knob and always sends the
                            // injection-test current.
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(Form1.datipompa.I_RegulatorCurrentForInjTests, Form1.NumberFormat));
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = Form1.datipompa.I_RegulatorCurrentForInjTests;
                            break;

                        case "ELECTRONIC_PUMP":

                            // Same formula as the knob stage but without the rpo1_set override.
                            // The result replaces numericValue for the final label write.
                            numericValue = ((Form1.datipompa.MaximumRegulatorCurrent - Form1.datipompa.MinimumRegulatorCurrent) / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value)) + Form1.datipompa.MinimumRegulatorCurrent;
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = numericValue;
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(numericValue, Form1.NumberFormat));
                            break;

                        case "UNIT_PUMP":

                            // UNIT_PUMP scales the per-rail injection-test currents instead of
                            // MaximumRegulatorCurrent: I/(10/v), so 500 with v 4 gives 200. Rail 2
                            // uses II_RegulatorCurrentForInjTests with its own knob.
                            numericValue = Form1.datipompa.I_RegulatorCurrentForInjTests / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value);
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + System.Convert.ToString(numericValue, Form1.NumberFormat));
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = numericValue;

                            // ------------------------------

                            numericValue2 = Form1.datipompa.II_RegulatorCurrentForInjTests / (10.0F / (Single)gaugerpo2.CircularGauges["gauge1"].Knobs["i"].Value);
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(numericValue2, Form1.NumberFormat));
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO2A.NumericIndicators["num1"].Value = numericValue2;
                            break;
                    }
                }

                // ***************************************************************
                // INVERTO I COMPORTAMENTI DEI KNOBS E DEI VALORI DI TENSIONE
                // ***************************************************************

                if (Form1.datipompa.RegulatorType == "PILOTED_BY_VOLTAGE")
                {
                    switch (Form1.datipompa.PumpEquipment)
                    {
                        case "COMMON_RAIL":

                            // As in the current-mode branch, COMMON_RAIL sends the fixed
                            // injection-test current with no inversion.
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(Form1.datipompa.I_RegulatorCurrentForInjTests, Form1.NumberFormat));
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = Form1.datipompa.I_RegulatorCurrentForInjTests;
                            break;

                        case "ELECTRONIC_PUMP":

                            // Same inversion as the knob stage: Max−(Max−Min)·v/10, again without
                            // the rpo1_set override.
                            numericValue = (Form1.datipompa.MaximumRegulatorCurrent - Form1.datipompa.MinimumRegulatorCurrent) / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value);
                            numericValue = Form1.datipompa.MaximumRegulatorCurrent - numericValue;
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = numericValue;
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(numericValue, Form1.NumberFormat));
                            break;

                        case "UNIT_PUMP":

                            // I−I·v/10, so 500 with v 4 gives 300. Rail 2 below does the same with
                            // II_RegulatorCurrentForInjTests.
                            numericValue = Form1.datipompa.I_RegulatorCurrentForInjTests / (10.0F / (Single)gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value);
                            numericValue = Form1.datipompa.I_RegulatorCurrentForInjTests - numericValue;
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO1A.NumericIndicators["num1"].Value = numericValue;
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + System.Convert.ToString(numericValue, Form1.NumberFormat));

                            // ------------------------------

                            numericValue2 = Form1.datipompa.II_RegulatorCurrentForInjTests / (10.0F / (Single)gaugerpo2.CircularGauges["gauge1"].Knobs["i"].Value);
                            numericValue2 = Form1.datipompa.II_RegulatorCurrentForInjTests - numericValue2;
                            if (Form1.datipompa.estensione == "OFF")
                                label_RPO2A.NumericIndicators["num1"].Value = numericValue2;
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(numericValue2, Form1.NumberFormat));
                            break;
                    }
                }

            }

            // Open-loop DRVP stage, run only while no test is running; SendDrvpCurrentIfActive
            // covers the running case. With estensione OFF it sends the DRVP knob with up to four
            // decimals, otherwise the nominal current from icr.
            if (!Form1.TESTINCORSO)
            {
                if (Form1.datipompa.PressureControl == "OPEN_LOOP")
                {
                    String aux;
                    if (Form1.datipompa.estensione == "OFF")
                    {
                        aux = gaugedrvp.CircularGauges["gauge1"].Knobs["i"].Value.ToString("0.####", Form1.NumberFormat);
                    }
                    else
                    {
                        aux = icr;
                    }
                    // ':' as a char concatenates to the same text as the ":" string used by the
                    // other commands.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ':' + aux);    // Per rail comunque!
                }
            }




            // Runs after every other stage, so with PILOTAGGIO_DENSO set its values replace
            // numericValue and numericValue2 for the final label write. This also fills them in
            // COMMON_RAIL, where they were still NaN.
            if (Form1.datipompa.RegulatorType == "PILOTED_BY_CURRENT" && PILOTAGGIO_DENSO)
            {
                // Exact float comparison: only a knob at precisely 30 selects the injection-test
                // current, and any other position, including 30.5, gets the fixed 34.
                if (gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value == 30.0)
                {
                    numericValue = Form1.datipompa.I_RegulatorCurrentForInjTests;
                }
                else
                {
                    numericValue = 34;  // corrente per ottenere 4.40 mA sul denso 263200-0780, quando non viene premuto il pulsante "rail 1 on/off"
                }

                // EVITO INVII SU SERIALE DURANTE IL TEST
                if ((!Form1.TESTINCORSO_FREEINJ) && (!Form1.TESTINCORSO_FREEPUMP))
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + System.Convert.ToString(numericValue, Form1.NumberFormat)); // Il valore di corrente viene scelto dal rail1, preimpostato dal menu di configurazione pompa!
                // ----------------

                if (gaugerpo2.CircularGauges["gauge1"].Knobs["i"].Value == 30.0)
                {
                    numericValue2 = Form1.datipompa.II_RegulatorCurrentForInjTests;
                }
                else
                {
                    numericValue2 = 34;  // corrente per ottenere 4.40 mA sul denso 263200-0780, quando non viene premuto il pulsante "rail 2 on/off"
                }

                // EVITO INVII SU SERIALE DURANTE IL TEST
                if ((!Form1.TESTINCORSO_FREEINJ) && (!Form1.TESTINCORSO_FREEPUMP))
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + System.Convert.ToString(numericValue2, Form1.NumberFormat)); // Il valore di corrente viene scelto dal rail2, preimpostato dal menu di configurazione pompa!
                }
                // ----------------
            }

            if (!Single.IsNaN(numericValue))
                label_RPO1A.NumericIndicators["num1"].Value = numericValue;

            if (!Single.IsNaN(numericValue2))
                label_RPO2A.NumericIndicators["num1"].Value = numericValue2;
        }

        /// <summary>
        /// Runs its body only when Form1.TESTINCORSO is set, the opposite of impostaregolatori's
        /// open-loop stage. aux starts as the nominal current and is replaced by the DRVP knob only
        /// when estensione is OFF, so the command carries one or the other. Nothing is queued
        /// outside open-loop pressure control.
        /// </summary>
        private void SendDrvpCurrentIfActive()
        {

            String aux = ParseQuotedValue(Form1.datidrv.NominalCurrent.ToString()); // In mA, caso drv_open_loop / settaggio corrente drv.

            if (Form1.TESTINCORSO)
            {
                if (Form1.datipompa.PressureControl == "OPEN_LOOP")
                {
                    if (Form1.datipompa.estensione == "OFF")
                    {
                        // This uses three decimals where impostaregolatori uses four.
                        aux = gaugedrvp.CircularGauges["gauge1"].Knobs["i"].Value.ToString("0.###", Form1.NumberFormat);
                    }
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + aux);    // Per rail comunque!
                }
            }
        }

        /// <summary>
        /// The board takes a point as decimal mark: a current formatted with a comma, as "13,3",
        /// goes out as "13.3".
        /// </summary>
        private String ParseQuotedValue(String v)
        {
            return Form1.PumpTestForm.convertivirgoleinpunti(v);
        }

        /// <summary>
        /// Formats an RPO current as the other regulator commands do, with Form1.NumberFormat.
        /// </summary>
        private String FormatRpoValue(Single v)
        {
            return System.Convert.ToString(v, Form1.NumberFormat);
        }


        /// <summary>
        /// Maps INIETTORE_DA_TESTARE to Form1.INJCNF: indexes 0 to 5 pick INJ1 to INJ6, and any
        /// other index picks INJNONE. A PARTIAL LIFT injector at index 0 to 5 then gets 128 added,
        /// so index 2 with a PARTIAL LIFT injector ends as INJ3 + 128.
        /// </summary>
        private void SelectInjectorConfig()
        {
            // Effettua la configurazione del gcf (solo per i testrail che supportano questa operazione)
            switch (INIETTORE_DA_TESTARE)
            {
                case 0:
                    Form1.INJCNF = (int)Injector_Configurations.INJ1;
                    break;

                case 1:
                    Form1.INJCNF = (int)Injector_Configurations.INJ2;
                    break;

                case 2:
                    Form1.INJCNF = (int)Injector_Configurations.INJ3;
                    break;

                case 3:
                    Form1.INJCNF = (int)Injector_Configurations.INJ4;
                    break;

                case 4:
                    Form1.INJCNF = (int)Injector_Configurations.INJ5;
                    break;

                case 5:
                    Form1.INJCNF = (int)Injector_Configurations.INJ6;
                    break;

                default:
                    Form1.INJCNF = (int)Injector_Configurations.INJNONE;
                    break;
            }

            // Somma 128 a INJCNF. (Necessario per la configurazione dell'iniettore)
            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == "PARTIAL LIFT")
            {
                // This switch has no default, so an index outside 0–5 keeps INJNONE without the
                // 128 even when the type is PARTIAL LIFT. The datiiniettore lookup above still
                // runs for that index.
                switch (INIETTORE_DA_TESTARE)
                {
                    case 0:
                        Form1.INJCNF += 128;
                        break;

                    case 1:
                        Form1.INJCNF += 128;
                        break;

                    case 2:
                        Form1.INJCNF += 128;
                        break;

                    case 3:
                        Form1.INJCNF += 128;
                        break;

                    case 4:
                        Form1.INJCNF += 128;
                        break;

                    case 5:
                        Form1.INJCNF += 128;
                        break;
                }
            }

        }


    }
}
