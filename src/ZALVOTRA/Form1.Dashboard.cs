/*
 * Copies the machine's current readings, set values and alarm flags, held in fields of the form,
 * into the dashboard gauges and labels. It also updates controls on the other forms it reaches
 * (injector test, raw data, reports, free test and the form behind fad). UpdateDashboard works in
 * one fixed order, and later steps overwrite earlier writes to the same control, for example the
 * rail pressure gauge, captionLabel42 and the gaugeContainer indicator. The refresh also changes
 * state: it can stop the machine, clamp the flow values, clear some alarm flags, reset the
 * response-time flag and consume the pending injector-code flag. Several labels switch color on
 * each call, so they blink when the refresh runs again and again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public partial class Form1 : Form, Connections.CommunicationMember
    {
        /// <summary>
        /// Rebuilds the whole dashboard from the form's fields in one pass. Most alarm indicators
        /// are written only when their fill color differs from the target, so a redraw happens only
        /// when the state changes. Blocks are chosen by the MACHINE string. Some comparisons apply
        /// ToUpper first and some do not, so the exact casing of MACHINE decides which blocks run.
        /// </summary>
        void UpdateDashboard()
        {
            // METODO_CORRENTE is cleared on every refresh, whatever value it held.
            METODO_CORRENTE = "";
            // The set speed drives both the needle and the digital readout. The band colors are
            // refreshed right after, so they match the new value.
            gaugeDial2.CircularGauges[0].Pointers[0].Value = VELOCITA_SETTATA;
            gaugeDial2.NumericIndicators[0].Value = VELOCITA_SETTATA;
            UpdateSpeedBandColors();

            // BOOST, BENCH and BENCH-EVOLUTION use a different pair of icons for fan and heater
            // than every other machine type. Only the pair for the current type is updated.
            if (MACHINE.ToUpper() == "BOOST" || MACHINE.ToUpper() == "BENCH" || MACHINE.ToUpper() == "BENCH-EVOLUTION")
            {
                indicatorPicture45.Visible = ventola_attiva;
                indicatorPicture46.Visible = resistenza_attiva;
            }
            else
            {
                indicatorPicture18.Visible = ventola_attiva;
                indicatorPicture19.Visible = resistenza_attiva;
            }

            // STOP_MACCHINA runs before the modal message is shown, so the stop does not wait
            // for the operator.
            if (PRESSIONE_SETTATA > MAX_BAR)
            {
                STOP_MACCHINA();
                MessageBox.Show("Pressure>" + MAX_BAR.ToString() + " bar");
            }
            // The reading is turned into text, its last character is dropped and ".00" is appended
            // before parsing with the invariant culture. A reading whose text is "1234" becomes
            // "123.00".
            string PAS = Convert.ToString(PRESSIONE_ATTUALE);
            PAS = PAS.Substring(0, PAS.Length - 1);
            PAS += ".00";
            // With the invariant culture, the appended "." is read as the decimal separator even
            // when the UI culture uses a comma.
            double p = Convert.ToDouble(PAS, System.Globalization.CultureInfo.InvariantCulture);
            // When no test is running, a reading below 2.5 shows as zero on both needle and
            // readout. For example, a parsed value of 1.9 displays as 0.0.
            if (!TESTINCORSO && p < 2.5)
            {
                gaugeRAIL.CircularGauges[0].Pointers[0].Value = 0.0;
                gaugeRAIL.NumericIndicators[0].Value = 0.0;
            }
            else
            {
                // A reading within ±1 of the set pressure is shown as exactly the set pressure.
                // With a set value of 1000, a reading of 1000.8 or 999.0 displays as 1000, while
                // 1001.5 displays as is.
                if (p >= PRESSIONE_SETTATA - 1 && p <= PRESSIONE_SETTATA + 1) p = PRESSIONE_SETTATA;
                gaugeRAIL.CircularGauges[0].Pointers[0].Value = p;
                gaugeRAIL.NumericIndicators[0].Value = p;
            }
            // The second needle always tracks the set pressure, even when the first is forced to
            // zero.
            gaugeRAIL.CircularGauges[0].Pointers[1].Value = PRESSIONE_SETTATA;
            // The band colors take p after it is snapped to the set value, and before the
            // workerBusy override below replaces the displayed value.
            UpdatePressureBandColors(p);

            // While the worker is busy, the needle and readout show current_pressure instead of p.
            // The band colors computed just above still come from p.
            if (workerBusy)
            {
                this.gaugeRAIL.CircularGauges[0].Pointers[0].Value = current_pressure;
                this.gaugeRAIL.NumericIndicators[0].Value = current_pressure;
            }
            // During an injector or free-injector test, the measured response time is shown only
            // if visualizza_tempo_risposta is set. It also needs one of these sources: C3I or
            // ANSWER connected, a QR coder with a valid license, or, with neither, the impulsatore
            // flag.
            if (TESTINCORSO_INIETTORE || TESTINCORSO_FREEINJ)
            {
                if (Conn_C3I.acr || ANSWER_CONNESSO)
                {
                    if (visualizza_tempo_risposta)
                    {
                        captionLabel46.Text = TEMPO_RISPOSTA_RILEVATO.ToString() + " ms";
                    }
                }
                else
                    if (QRCODER_CONNESSO && !CODER_LICENZA_ERRATA)
                    {
                        if (visualizza_tempo_risposta)
                        {
                            captionLabel46.Text = TEMPO_RISPOSTA_RILEVATO.ToString() + " ms";
                        }
                    }
                    else
                    {
                        if (visualizza_tempo_risposta && impulsatore)
                        {
                            captionLabel46.Text = TEMPO_RISPOSTA_RILEVATO.ToString() + " ms";
                        }
                    }
            }
            else
            {
                // Outside those tests the response-time flag is reset and both response-time
                // labels are blanked, so a new test must set the flag again before any time shows.
                visualizza_tempo_risposta = false;
                InjectorTestForm.label_time.Text = "";
                captionLabel46.Text = "";
            }

            // The dial shows T1 as the current temperature and DEFAULT_GRADI on its second needle.
            gaugeDial3.NumericIndicators[0].Value = T1_ATTUALE;
            gaugeDial3.CircularGauges[0].Pointers[0].Value = T1_ATTUALE;
            gaugeDial3.CircularGauges[0].Pointers[1].Value = DEFAULT_GRADI;
            if (MACHINE.ToUpper() == "BOOST" || MACHINE.ToUpper() == "BENCH" || MACHINE.ToUpper() == "BENCH-EVOLUTION")
            {
                gaugepcr_temptank.NumericIndicators[0].Value = T1_ATTUALE;
                gaugepcr_temppump.NumericIndicators[0].Value = T3_ATTUALE;
            }

            // On BENCH-EVOLUTION, DELTAT_CLASSICO selects the difference T3 − T2. When it is
            // false, T3 − T1 is used, in the blocks that follow. Only one branch matches for a
            // given flag value, so captionLabel42 ends up with the result of that branch.
            if (MACHINE.ToUpper() == "BENCH-EVOLUTION")
                if (DELTAT_CLASSICO)
                {
                    // The difference is printed only when its absolute value is under 0.1,
                    // otherwise a placeholder is shown. For example, T3 = 20.04 and T2 = 20.00
                    // give "0.0 °C", with the decimal mark of the current culture. A gap of 0.3
                    // shows "-,- °C".
                    if (Math.Abs(T3_ATTUALE - T2_ATTUALE) < 0.1)
                    {
                        captionLabel42.Text = (T3_ATTUALE - T2_ATTUALE).ToString("0.0") + " °C";
                    }
                    else
                        captionLabel42.Text = "-,- °C";
                }
            if (MACHINE.ToUpper() == "BENCH-EVOLUTION")
                if (!DELTAT_CLASSICO)
                {
                    if (Math.Abs(T3_ATTUALE - T1_ATTUALE) < 0.1)
                    {
                        captionLabel42.Text = (T3_ATTUALE - T1_ATTUALE).ToString("0.0") + " °C";
                    }
                    else
                        captionLabel42.Text = "-,- °C";
                }
            if (MACHINE.ToUpper() == "BENCH-EVOLUTION")
                if (!DELTAT_CLASSICO)
                {
                    if (Math.Abs(T3_ATTUALE - T1_ATTUALE) < 0.1)
                    {
                        captionLabel42.Text = (T3_ATTUALE - T1_ATTUALE).ToString("0.0") + " °C";
                    }
                    else
                    {
                        captionLabel42.Text = "-,- °C";
                    }
                }
            // BOOST and BENCH always use T3 − T1, with the same 0.1 limit. This comparison is
            // exact after ToUpper, so BENCH-EVOLUTION does not enter here.
            if (MACHINE.ToUpper() == "BOOST" || MACHINE.ToUpper() == "BENCH")
            {
                if (Math.Abs(T3_ATTUALE - T1_ATTUALE) < 0.1)
                {
                    captionLabel42.Text = (T3_ATTUALE - T1_ATTUALE).ToString("0.0") + " °C";
                }
                else
                {
                    captionLabel42.Text = "-,- °C";
                }
            }

            // With no test running, or during a DRV test, both flows are forced to 6.0 before they
            // are shown. The fields themselves are overwritten, not only the display.
            if (!TESTINCORSO || TESTINCORSO_DRV)
            {
                FLUSSO_PUMP = 6.0f;
                FLUSSO_INJ = 6.0f;
            }
            gaugeDial1.NumericIndicators[0].Value = FLUSSO_PUMP;
            gaugeDial1.CircularGauges[0].Pointers[0].Value = FLUSSO_PUMP;
            // An injector flow below 6.0 is logged and raised to 6.0 before the gauge code below
            // reads it. On machine types outside the BOOST/BENCH group, gaugeDial4 therefore never
            // shows less than 6.0.
            if (FLUSSO_INJ < 6.0)
            {
                PrintLogError("FLUSSO INIETTORE errato --->" + FLUSSO_INJ.ToString());
                FLUSSO_INJ = 6.0f;
            }
            // An exception while gaugeDial4 is being set is logged with the ERR_FL_INJ_#1 tag, and
            // the refresh goes on.
            try
            {
                if (MACHINE.ToUpper() == "BOOST" || MACHINE.ToUpper() == "BENCH" || MACHINE.ToUpper() == "BENCH-EVOLUTION")
                {
                    gaugeDial4.NumericIndicators[0].Value = FLUSSO_BACKFLOW_PUMP;
                    gaugeDial4.CircularGauges[0].Pointers[0].Value = FLUSSO_BACKFLOW_PUMP;
                }
                else
                {
                    gaugeDial4.NumericIndicators[0].Value = FLUSSO_INJ;
                    gaugeDial4.CircularGauges[0].Pointers[0].Value = FLUSSO_INJ;
                }
            }
            catch (Exception _error)
            {
                PrintLogError("ERR_FL_INJ_#1 --->" + _error.Message);
            }
            // Each of these readouts is written only when its sensor or feature flag is on.
            // Otherwise the label keeps its last text.
            if (PUMP_BACKFLOW)
                captionLabel55.Text = FLUSSO_BACKFLOW_PUMP.ToString("0.00") + " l/h";
            if (SENSORE_PRESSIONE_POMPA_INTERNA)
                captionLabel52.Text = PRESSIONE_INTERNA_POMPA.ToString("0.0") + " bar";
            if (SENSORE_PRESSIONE_POMPA_INPUT)
            {
                captionLabel49.Text = PRESSIONE_INPUT_POMPA.ToString("0.00") + " bar";
                try
                {
                    if (POMPA_SELEZIONATA)
                    {
                        // The text is set before this check. The check only changes color and
                        // visibility, and only when a pump is selected and it has a non-empty
                        // vacuum pressure.
                        if (datipompa.VacuumPressure != "")
                        {
                            string visibile = datipompa.VacuumPressure.Replace(" bar", "");

                            // The stored value loses its " bar" suffix and is parsed with
                            // BoardDecimalFormat, and an open window of ±0.02 is built around it.
                            // For example, "-0.45 bar" gives Pmin −0.47 and Pmax −0.43, so an
                            // input of −0.44 turns the label gold and visible.
                            float Pmin = Convert.ToSingle(visibile, BoardDecimalFormat) - 0.02f;
                            float Pmax = Convert.ToSingle(visibile, BoardDecimalFormat) + 0.02f;
                            if (PRESSIONE_INPUT_POMPA > Pmin && PRESSIONE_INPUT_POMPA < Pmax)
                            {
                                captionLabel49.Visible = true;
                                captionLabel49.ForeColor = Color.Gold;
                            }
                            else
                            {
                                // Outside the window the label turns white and its visibility
                                // flips on every call, so it blinks. If parsing throws, the catch
                                // below logs it and the label keeps the state it had before.
                                captionLabel49.ForeColor = Color.White;
                                if (captionLabel49.Visible == true) captionLabel49.Visible = false;
                                else captionLabel49.Visible = true;
                            }
                        }
                    }
                }
                catch (Exception _error)
                {
                    PrintLog("ERRORE --->" + _error.Message);
                }
            }
            // The recirculation temperature appears only with a QR coder connected or on
            // bench_evolution. Otherwise the label is blanked.
            if (QRCODER_CONNESSO || bench_evolution)
                captionLabel54.Text = TEMPERATURA_RICIRCOLO.ToString("0.0") + " °C";
            else
                captionLabel54.Text = "";

            // The raw-data form gets the latest raw counts and the raw text values on every
            // refresh.
            formrawdata.label_counts_rds.Text = COUNTS_RDS;
            formrawdata.label_counts_t1.Text = RawPressureRailText;
            formrawdata.label_counts_t2.Text = RawT2Text;
            formrawdata.label_counts_t3.Text = RawT3Text;
            formrawdata.label_counts_inj.Text = FluxInjectorText;
            formrawdata.label_counts_pump.Text = FluxPumpText;
            formrawdata.label_counts_p1.Text = COUNTS_P1;
            formrawdata.label_counts_p2.Text = RawPumpPressureText;

            // On any machine whose type starts with PCR, these four alarm flags are forced false
            // on every refresh. This overwrites whatever was stored in allarme before.
            if (MACHINE.ToUpper().StartsWith("PCR"))
            {
                allarme.EMERGENZA = false;
                allarme.INVERTER1 = false;
                allarme.INVERTER2 = false;
                allarme.OILMIN = false;
            }

            // Every alarm indicator below follows the same rule: red with a dark-red gradient when
            // the flag is true, lawn green with a dark-green gradient when it is false. Many also
            // set the matching caption to red or white. The color test skips the write when the
            // indicator already shows that state.
            if (allarme.ENCODER_READY == true)
            {
                if (fad.gauge_er.StateIndicators[0].FillColor != Color.Red)
                {
                    fad.gauge_er.StateIndicators[0].FillColor = Color.Red;
                    fad.gauge_er.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                }
            }
            else if (allarme.ENCODER_READY == false)
            {
                if (fad.gauge_er.StateIndicators[0].FillColor != Color.LawnGreen)
                {
                    fad.gauge_er.StateIndicators[0].FillColor = Color.LawnGreen;
                    fad.gauge_er.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                }
            }

            if (allarme.LOCK == true)
            {
                if (gaugeDial6.StateIndicators[0].FillColor != Color.Red)
                {
                    gaugeDial6.StateIndicators[0].FillColor = Color.Red;
                    gaugeDial6.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                    captionLabel17.ForeColor = Color.Red;
                }
            }
            else if (allarme.LOCK == false)
            {
                if (gaugeDial6.StateIndicators[0].FillColor != Color.LawnGreen)
                {
                    gaugeDial6.StateIndicators[0].FillColor = Color.LawnGreen;
                    gaugeDial6.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                    captionLabel17.ForeColor = Color.White;
                }
            }
            // The LAN alarm is shown only when communication goes over LAN. Otherwise the
            // indicator keeps its last color.
            if (COMUNICA_VIA_LAN)
            {
                if (allarme.LAN_MBB2008 == true)
                {
                    if (gaugeDial15.StateIndicators[0].FillColor != Color.Red)
                    {
                        gaugeDial15.StateIndicators[0].FillColor = Color.Red;
                        gaugeDial15.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                        captionLabel27.ForeColor = Color.Red;
                    }
                }
                else if (allarme.LAN_MBB2008 == false)
                {
                    if (gaugeDial15.StateIndicators[0].FillColor != Color.LawnGreen)
                    {
                        gaugeDial15.StateIndicators[0].FillColor = Color.LawnGreen;
                        gaugeDial15.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                        captionLabel27.ForeColor = Color.White;
                    }
                }
            }

            // This flag is a one-shot request. It is cleared before use, so the injector code read
            // from C3I is stored and displayed once per request.
            if (memorizza_codice_c3i)
            {
                int index_iniettore = iniettore_C3I;
                memorizza_codice_c3i = false;

                // The code goes into datiiniettore at the C3I injector index, so that index must
                // exist in the array. Indexes 1 to 6 also update the matching label from c1 to c6.
                // Any other index updates only the "new code" label.
                datiiniettore[index_iniettore].CODICE = Conn_C3I.adi;
                InjectorTestForm.label_newcode.Text = Conn_C3I.adi;
                if (index_iniettore == 1) InjectorTestForm.label_c1.Text = Conn_C3I.adi;
                else
                    if (index_iniettore == 2) InjectorTestForm.label_c2.Text = Conn_C3I.adi;
                    else
                        if (index_iniettore == 3) InjectorTestForm.label_c3.Text = Conn_C3I.adi;
                        else
                            if (index_iniettore == 4) InjectorTestForm.label_c4.Text = Conn_C3I.adi;
                            else
                                if (index_iniettore == 5) InjectorTestForm.label_c5.Text = Conn_C3I.adi;
                                else
                                    if (index_iniettore == 6) InjectorTestForm.label_c6.Text = Conn_C3I.adi;
                // The reports view is refreshed so that it picks up the new code stored above.
                ReportsForm.refresh();
            }

            // The connection indicator is written by several blocks in turn, and the last matching
            // block wins. Gray means no C3I, ANSWER or QR coder link. An empty captionLabel40
            // makes it flash gold and black. LPV_OK, HPV_OK or ANSWER make it green. A QR coder
            // with a bad license makes it red.
            if (!Conn_C3I.acr && !ANSWER_CONNESSO && !QRCODER_CONNESSO)
            {
                if (gaugeContainer.StateIndicators[0].FillColor != Color.Gray)
                {
                    gaugeContainer.StateIndicators[0].FillColor = Color.Gray;
                    gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.Black;
                }
            }
            // The indicator alternates between gold and black on each call. With no link, the gray
            // set just above is never gold, so this block always turns it gold and the flash stops
            // there.
            if (captionLabel40.Text == "")
            {
                if (gaugeContainer.StateIndicators[0].FillColor != Color.Gold)
                {
                    gaugeContainer.StateIndicators[0].FillColor = Color.Gold;
                    gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.Brown;
                }
                else
                {
                    gaugeContainer.StateIndicators[0].FillColor = Color.Black;
                    gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.Black;
                }
            }
            if (captionLabel40.Text == "LPV_OK")
            {
                if (gaugeContainer.StateIndicators[0].FillColor != Color.LawnGreen)
                {
                    gaugeContainer.StateIndicators[0].FillColor = Color.LawnGreen;
                    gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                }
            }

            if (captionLabel40.Text == "HPV_OK")
            {
                if (gaugeContainer.StateIndicators[0].FillColor != Color.LawnGreen)
                {
                    gaugeContainer.StateIndicators[0].FillColor = Color.LawnGreen;
                    gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                }
            }
            if (ANSWER_CONNESSO)
            {
                if (gaugeContainer.StateIndicators[0].FillColor != Color.LawnGreen)
                {
                    gaugeContainer.StateIndicators[0].FillColor = Color.LawnGreen;
                    gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                }
            }
            // The red state is written without a color check, so it is always applied last and
            // overrides any green or gold set above.
            if (QRCODER_CONNESSO)
            {
                if (CODER_LICENZA_ERRATA)
                {
                    gaugeContainer.StateIndicators[0].FillColor = Color.Red;
                    gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                }
            }

            // UpdateStateIndicators runs after the connection indicator has been settled and
            // before the machine-specific alarm blocks.
            UpdateStateIndicators();

            // The emergency indicator is updated only on machine types whose name does not start
            // with PCR.
            if (MACHINE.ToUpper() != "PCR-EVOLUTION")
            {
                if (!MACHINE.ToUpper().StartsWith("PCR"))
                {
                    if (allarme.EMERGENZA == true)
                    {
                        if (gaugeDial9.StateIndicators[0].FillColor != Color.Red)
                        {
                            gaugeDial9.StateIndicators[0].FillColor = Color.Red;
                            gaugeDial9.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                            captionLabel18.ForeColor = Color.Red;
                        }
                    }
                    else if (allarme.EMERGENZA == false)
                    {
                        if (gaugeDial9.StateIndicators[0].FillColor != Color.LawnGreen)
                        {
                            gaugeDial9.StateIndicators[0].FillColor = Color.LawnGreen;
                            gaugeDial9.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                            captionLabel18.ForeColor = Color.White;
                        }
                    }
                }
            }

            // This comparison is case-sensitive, unlike the ToUpper checks above, so only the
            // exact text "BENCH" shows the F2 and F3 alarms.
            if (MACHINE == "BENCH")
            {
                if (allarme.F2 == true)
                {
                    if (gaugeDial17.StateIndicators[0].FillColor != Color.Red)
                    {
                        gaugeDial17.StateIndicators[0].FillColor = Color.Red;
                        gaugeDial17.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                        captionLabel29.ForeColor = Color.Red;
                    }
                }
                else if (allarme.F2 == false)
                {
                    if (gaugeDial17.StateIndicators[0].FillColor != Color.LawnGreen)
                    {
                        gaugeDial17.StateIndicators[0].FillColor = Color.LawnGreen;
                        gaugeDial17.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                        captionLabel29.ForeColor = Color.White;
                    }
                }
                if (allarme.F3 == true)
                {
                    if (gaugeDial16.StateIndicators[0].FillColor != Color.Red)
                    {
                        gaugeDial16.StateIndicators[0].FillColor = Color.Red;
                        gaugeDial16.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                        captionLabel28.ForeColor = Color.Red;
                    }
                }
                else if (allarme.F3 == false)
                {
                    if (gaugeDial16.StateIndicators[0].FillColor != Color.LawnGreen)
                    {
                        gaugeDial16.StateIndicators[0].FillColor = Color.LawnGreen;
                        gaugeDial16.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                        captionLabel28.ForeColor = Color.White;
                    }
                }
                // On a BENCH with bench_evolution set, the pressure switch, thermostat and chiller
                // alarms are shown as well.
                if (bench_evolution)
                {
                    if (allarme.PRESSOSTATO == true)
                    {
                        if (gaugeDial11.StateIndicators[0].FillColor != Color.Red)
                        {
                            gaugeDial11.StateIndicators[0].FillColor = Color.Red;
                            gaugeDial11.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                            captionLabel19.ForeColor = Color.Red;
                        }
                    }
                    else if (allarme.PRESSOSTATO == false)
                    {
                        if (gaugeDial11.StateIndicators[0].FillColor != Color.LawnGreen)
                        {
                            gaugeDial11.StateIndicators[0].FillColor = Color.LawnGreen;
                            gaugeDial11.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                            captionLabel19.ForeColor = Color.White;
                        }
                    }
                    if (allarme.TERMOSTATO == true)
                    {
                        if (gaugeDial12.StateIndicators[0].FillColor != Color.Red)
                        {
                            gaugeDial12.StateIndicators[0].FillColor = Color.Red;
                            gaugeDial12.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                            captionLabel20.ForeColor = Color.Red;
                        }
                    }
                    else if (allarme.TERMOSTATO == false)
                    {
                        if (gaugeDial12.StateIndicators[0].FillColor != Color.LawnGreen)
                        {
                            gaugeDial12.StateIndicators[0].FillColor = Color.LawnGreen;
                            gaugeDial12.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                            captionLabel20.ForeColor = Color.White;
                        }
                    }
                    if (allarme.CHILLER == true)
                    {
                        if (gaugeDial10.StateIndicators[0].FillColor != Color.Red)
                        {
                            gaugeDial10.StateIndicators[0].FillColor = Color.Red;
                            gaugeDial10.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                            captionLabel23.ForeColor = Color.Red;
                        }
                    }
                    else if (allarme.CHILLER == false)
                    {
                        if (gaugeDial10.StateIndicators[0].FillColor != Color.LawnGreen)
                        {
                            gaugeDial10.StateIndicators[0].FillColor = Color.LawnGreen;
                            gaugeDial10.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                            captionLabel23.ForeColor = Color.White;
                        }
                    }
                }
            }

            // Every machine type except BENCH, BENCH-EVOLUTION and PCR-EVOLUTION (exact text)
            // shows the pressure switch and thermostat here. The inverter alarms are added only
            // when the type does not start with PCR.
            if (MACHINE != "BENCH" && MACHINE != "BENCH-EVOLUTION" && MACHINE != "PCR-EVOLUTION")
            {
                if (allarme.PRESSOSTATO == true)
                {
                    if (gaugeDial11.StateIndicators[0].FillColor != Color.Red)
                    {
                        gaugeDial11.StateIndicators[0].FillColor = Color.Red;
                        gaugeDial11.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                        captionLabel19.ForeColor = Color.Red;
                    }
                }
                else if (allarme.PRESSOSTATO == false)
                {
                    if (gaugeDial11.StateIndicators[0].FillColor != Color.LawnGreen)
                    {
                        gaugeDial11.StateIndicators[0].FillColor = Color.LawnGreen;
                        gaugeDial11.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                        captionLabel19.ForeColor = Color.White;
                    }
                }

                if (allarme.TERMOSTATO == true)
                {
                    if (gaugeDial12.StateIndicators[0].FillColor != Color.Red)
                    {
                        gaugeDial12.StateIndicators[0].FillColor = Color.Red;
                        gaugeDial12.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                        captionLabel20.ForeColor = Color.Red;
                    }
                }
                else if (allarme.TERMOSTATO == false)
                {
                    if (gaugeDial12.StateIndicators[0].FillColor != Color.LawnGreen)
                    {
                        gaugeDial12.StateIndicators[0].FillColor = Color.LawnGreen;
                        gaugeDial12.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                        captionLabel20.ForeColor = Color.White;
                    }
                }

                if (!MACHINE.ToUpper().StartsWith("PCR"))
                {
                    if (allarme.INVERTER2 == true)
                    {
                        if (gaugeDial14.StateIndicators[0].FillColor != Color.Red)
                        {
                            gaugeDial14.StateIndicators[0].FillColor = Color.Red;
                            gaugeDial14.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                            captionLabel21.ForeColor = Color.Red;
                        }
                    }
                    else if (allarme.INVERTER2 == false)
                    {
                        if (gaugeDial14.StateIndicators[0].FillColor != Color.LawnGreen)
                        {
                            gaugeDial14.StateIndicators[0].FillColor = Color.LawnGreen;
                            gaugeDial14.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                            captionLabel21.ForeColor = Color.White;
                        }
                    }
                    if (allarme.INVERTER1 == true)
                    {
                        if (gaugeDial13.StateIndicators[0].FillColor != Color.Red)
                        {
                            gaugeDial13.StateIndicators[0].FillColor = Color.Red;
                            gaugeDial13.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                            captionLabel22.ForeColor = Color.Red;
                        }
                    }
                    else if (allarme.INVERTER1 == false)
                    {
                        if (gaugeDial13.StateIndicators[0].FillColor != Color.LawnGreen)
                        {
                            gaugeDial13.StateIndicators[0].FillColor = Color.LawnGreen;
                            gaugeDial13.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                            captionLabel22.ForeColor = Color.White;
                        }
                    }
                }
            }

            // The oil-level alarm is shown only when the type does not start with PCR. The cover
            // alarm is skipped only for PCR-EVOLUTION.
            if (MACHINE.ToUpper() != "PCR-EVOLUTION")
            {
                if (!MACHINE.ToUpper().StartsWith("PCR"))
                {
                    if (allarme.OILMIN == true)
                    {
                        if (gaugeDial8.StateIndicators[0].FillColor != Color.Red)
                        {
                            gaugeDial8.StateIndicators[0].FillColor = Color.Red;
                            gaugeDial8.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                            captionLabel24.ForeColor = Color.Red;
                        }
                    }
                    else if (allarme.OILMIN == false)
                    {
                        if (gaugeDial8.StateIndicators[0].FillColor != Color.LawnGreen)
                        {
                            gaugeDial8.StateIndicators[0].FillColor = Color.LawnGreen;
                            gaugeDial8.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                            captionLabel24.ForeColor = Color.White;
                        }
                    }
                }
                if (allarme.COVER == true)
                {
                    if (gaugeDial7.StateIndicators[0].FillColor != Color.Red)
                    {
                        gaugeDial7.StateIndicators[0].FillColor = Color.Red;
                        gaugeDial7.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                        captionLabel25.ForeColor = Color.Red;
                    }
                }
                else if (allarme.COVER == false)
                {
                    if (gaugeDial7.StateIndicators[0].FillColor != Color.LawnGreen)
                    {
                        gaugeDial7.StateIndicators[0].FillColor = Color.LawnGreen;
                        gaugeDial7.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                        captionLabel25.ForeColor = Color.White;
                    }
                }
            }
            // The magneto alarm is shown on every machine type.
            if (allarme.MAGNETO == true)
            {
                if (gaugeDial5.StateIndicators[0].FillColor != Color.Red)
                {
                    gaugeDial5.StateIndicators[0].FillColor = Color.Red;
                    gaugeDial5.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                    captionLabel26.ForeColor = Color.Red;
                }
            }
            else if (allarme.MAGNETO == false)
            {
                if (gaugeDial5.StateIndicators[0].FillColor != Color.LawnGreen)
                {
                    gaugeDial5.StateIndicators[0].FillColor = Color.LawnGreen;
                    gaugeDial5.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                    captionLabel26.ForeColor = Color.White;
                }
            }

            // The raw-data form also shows the text of the last command sent.
            formrawdata.label_current_cmd.Text = messaggio;

            // While STATO_F6 is set, each readout on the free-test form is set to the value of its
            // knob. The equality test skips the write when they already match.
            if (STATO_F6 == true)
            {
                if (FreeTestForm.label_rpm.NumericIndicators[0].Value != FreeTestForm.gaugerpm.CircularGauges[0].Knobs[0].Value)
                {
                    FreeTestForm.label_rpm.NumericIndicators[0].Value = FreeTestForm.gaugerpm.CircularGauges[0].Knobs[0].Value;
                }
                if (FreeTestForm.label_bar.NumericIndicators[0].Value != FreeTestForm.gaugerailbar.CircularGauges[0].Knobs[0].Value)
                {
                    FreeTestForm.label_bar.NumericIndicators[0].Value = FreeTestForm.gaugerailbar.CircularGauges[0].Knobs[0].Value;
                }
                if (FreeTestForm.labeldrvp.NumericIndicators[0].Value != FreeTestForm.gaugedrvp.CircularGauges[0].Knobs[0].Value)
                {
                    FreeTestForm.labeldrvp.NumericIndicators[0].Value = FreeTestForm.gaugedrvp.CircularGauges[0].Knobs[0].Value;
                }
                if (FreeTestForm.label_rpm2.NumericIndicators[0].Value != FreeTestForm.gaugerpm2.CircularGauges[0].Knobs[0].Value)
                {
                    FreeTestForm.label_rpm2.NumericIndicators[0].Value = FreeTestForm.gaugerpm2.CircularGauges[0].Knobs[0].Value;
                }
                if (FreeTestForm.label_bar2.NumericIndicators[0].Value != FreeTestForm.gaugerailbar2.CircularGauges[0].Knobs[0].Value)
                {
                    FreeTestForm.label_bar2.NumericIndicators[0].Value = FreeTestForm.gaugerailbar2.CircularGauges[0].Knobs[0].Value;
                }
                if (FreeTestForm.label_pilot.NumericIndicators[0].Value != FreeTestForm.gaugepilot.CircularGauges[0].Knobs[0].Value)
                {
                    FreeTestForm.label_pilot.NumericIndicators[0].Value = FreeTestForm.gaugepilot.CircularGauges[0].Knobs[0].Value;
                }
            }

            // With a pump selected, its maker and code are shown in a label that switches between
            // black and white on each call. A foreground of any other color goes to black first.
            if (POMPA_SELEZIONATA == true)
            {
                captionLabel12.Text = datipompa.Manufacturer + " " + datipompa.PumpCode;

                if (captionLabel12.ForeColor == Color.White) captionLabel12.ForeColor = Color.Black;
                else captionLabel12.ForeColor = Color.White;
                string d = "";

                // The unit label reads mbar when the injector form's default-vacuum setting is on,
                // and BAR otherwise.
                if (InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM == true)
                {
                    d = "mbar";
                }
                else
                {
                    d = "BAR";
                }
                // A CCW pump direction, in any letter case, gives the "V:" prefix. Any other
                // direction gives "P:".
                if (datipompa.PumpDirection.ToUpper() == "CCW")
                {
                    captionLabel41.Text = "V: " + d;
                }
                else
                {
                    captionLabel41.Text = "P: " + d;
                }
                // The unit label copies the pump label's color, so the two blink in step.
                captionLabel41.ForeColor = captionLabel12.ForeColor;
            }
        }
    }
}
