using System;
using System.Data.OleDb;

namespace ZALVOTRA
{
    public partial class FormTestIniettore
    {
        private bool RunInjectorTest(string a) {
            float c3i_dirigiTemp = 0;
            bool continua = true;
            bool codificaSpeciale = false;

            a = ExtractSegment(a);

            // ---- Aggiusta Codifica ----
            if (this.STEP_ATTUALE == 0)
            {

                // ---- Correct CoderCorrection ----
                {
                    if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < this.ottimalemin)
                    {
                        this.animazione_correzione = "+";
                        switch (a)
                        {

                            case "P1_I":
                                c3i_dirigiTemp = (int)this.c3i_P1_positivo;
                                break;
                            case "P2_L":
                                c3i_dirigiTemp = (int)this.c3i_P2_positivo;
                                codificaSpeciale = true;
                                break;
                            case "P3_L":
                                c3i_dirigiTemp = (int)this.c3i_P3_positivo;
                                codificaSpeciale = true;
                                break;
                            case "P4_L":
                                c3i_dirigiTemp = (int)this.c3i_P4_positivo;
                                break;
                            case "P5_L":
                                c3i_dirigiTemp = (int)this.c3i_P5_positivo;
                                break;
                            case "P6_L":
                                c3i_dirigiTemp = (int)this.c3i_P6_positivo;
                                break;
                            case "P7_L":
                                c3i_dirigiTemp = (int)this.c3i_P7_positivo;
                                break;
                            case "P8_L":
                                c3i_dirigiTemp = (int)this.c3i_P8_positivo;
                                break;
                            case "P9_R":
                                c3i_dirigiTemp = (int)this.c3i_P9_positivo;
                                codificaSpeciale = true;
                                break;
                            case "P10_R":
                                c3i_dirigiTemp = (int)this.c3i_P10_positivo;
                                break;
                            case "P11_R":
                                c3i_dirigiTemp = (int)this.c3i_P11_positivo;
                                break;
                            case "P12_R":
                                c3i_dirigiTemp = (int)this.c3i_P12_positivo;
                                break;
                            case "P13_R":
                                c3i_dirigiTemp = (int)this.c3i_P13_positivo;
                                break;
                            case "P14_R":
                                c3i_dirigiTemp = (int)this.c3i_P14_positivo;
                                break;
                            case "P15_R":
                                c3i_dirigiTemp = (int)this.c3i_P15_positivo;
                                codificaSpeciale = true;
                                break;
                        }
                        Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection = (int)c3i_dirigiTemp;
                        if (codificaSpeciale)
                        {

                            if (a == "P3_L")
                            {
                                this.CORREZIONE_OFFSET = this.granularita;// aggiorno il valore da sommare alla codifica
                            }
                            else
                            {
                                if (a == "P9_R")
                                {

                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                                }
                                else
                                {
                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_piezo);// 
                                }
                            }
                        }
                        else
                        {
                            this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                        }
                    }
                    if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
                    {
                        this.animazione_correzione = "-";
                        switch (a)
                        {

                            case "P1_I":
                                c3i_dirigiTemp = (int)this.c3i_P1_negativo;
                                break;
                            case "P2_L":
                                c3i_dirigiTemp = (int)this.c3i_P2_negativo;
                                codificaSpeciale = true;
                                break;
                            case "P3_L":
                                c3i_dirigiTemp = (int)this.c3i_P3_negativo;
                                codificaSpeciale = true;
                                break;
                            case "P4_L":
                                c3i_dirigiTemp = (int)this.c3i_P4_negativo;
                                break;
                            case "P5_L":
                                c3i_dirigiTemp = (int)this.c3i_P5_negativo;
                                break;
                            case "P6_L":
                                c3i_dirigiTemp = (int)this.c3i_P6_negativo;
                                break;
                            case "P7_L":
                                c3i_dirigiTemp = (int)this.c3i_P7_negativo;
                                break;
                            case "P8_L":
                                c3i_dirigiTemp = (int)this.c3i_P8_negativo;
                                break;
                            case "P9_R":
                                c3i_dirigiTemp = (int)this.c3i_P9_negativo;
                                codificaSpeciale = true;
                                break;
                            case "P10_R":
                                c3i_dirigiTemp = (int)this.c3i_P10_negativo;
                                break;
                            case "P11_R":
                                c3i_dirigiTemp = (int)this.c3i_P11_negativo;
                                break;
                            case "P12_R":
                                c3i_dirigiTemp = (int)this.c3i_P12_negativo;
                                break;
                            case "P13_R":
                                c3i_dirigiTemp = (int)this.c3i_P13_negativo;
                                break;
                            case "P14_R":
                                c3i_dirigiTemp = (int)this.c3i_P14_negativo;
                                break;
                            case "P15_R":
                                c3i_dirigiTemp = (int)this.c3i_P15_negativo;
                                codificaSpeciale = true;
                                break;
                        }
                        Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection = (int)c3i_dirigiTemp;
                        if (codificaSpeciale)
                        {
                            if (a == "P3_L")
                            {
                                this.CORREZIONE_OFFSET = this.granularita;// aggiorno il valore da sommare alla codifica
                            }
                            else
                            {
                                if (a == "P9_R")
                                {
                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                                }
                                else
                                {
                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_piezo);// 
                                }
                            }
                        }
                        else
                        {
                            this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                        }
                        this.CORREZIONE_OFFSET = this.CORREZIONE_OFFSET * -1;
                    }
                }
            }

            // ---- elaborazione correzione codice ----
            else
            {
                // ---- Correct CoderCorrection ----
                if ((flowTable[this.STEP_ATTUALE] > flowTable[this.STEP_ATTUALE - 1]) && (limitValues[this.STEP_ATTUALE] < limitValues[this.STEP_ATTUALE - 1]) || (limitValues[this.STEP_ATTUALE] < 0.1))
                {
                    this.CORREZIONE_OFFSET = flowTable[this.STEP_ATTUALE] + 1;
                    Form1.PrintLog("Forced CoderCorrection");
                }
                else
                {
                    double temp1 = FlowCalculator.qf(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow, limitValues[this.STEP_ATTUALE - 1], limitValues[this.STEP_ATTUALE], flowTable[this.STEP_ATTUALE - 1], flowTable[this.STEP_ATTUALE]);

                    this.CORREZIONE_OFFSET = (int)(Math.Ceiling(temp1));

                    Form1.PrintLogReserved("Flow: " + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + " " + limitValues[this.STEP_ATTUALE - 1] + " " + limitValues[this.STEP_ATTUALE] + " " + flowTable[this.STEP_ATTUALE - 1] + " " + flowTable[this.STEP_ATTUALE] + " Calculated CoderCorrection: " + this.CORREZIONE_OFFSET);
                }
                //De-allargamento
                int boh = 0;
                int boh2 = 0;
                if (this.CORREZIONE_OFFSET < 0)
                {
                    boh = this.CORREZIONE_OFFSET * -1;
                    boh2 = this.CORREZIONE_ATTUALE * -1;
                }
                else
                {
                    boh = this.CORREZIONE_OFFSET;
                    boh2 = this.CORREZIONE_ATTUALE;
                }
                if (boh > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection || this.STEP_ATTUALE >= 8)
                {
                    if (this.STEP_ATTUALE >= 8) continua = false; // Termina il test se ci vogliono più di 8 step
                    else
                    {
                        if (boh2 == Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection)
                        {
                            continua = false;
                        }
                        else
                        {
                            if (this.CORREZIONE_ATTUALE < 0)
                            {
                                this.CORREZIONE_OFFSET = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection;
                                this.CORREZIONE_OFFSET = this.CORREZIONE_OFFSET * -1;
                            }
                            else
                            {
                                this.CORREZIONE_OFFSET = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection;
                            }
                        }
                    }
                }
            }

            if (continua)
            {
                this.STEP_ATTUALE = this.STEP_ATTUALE + 1;
                this.stato_test[this.INDICE_TEST] = "Running";

                // ---- Total Correction ----
                Form1.PrintLogReserved("Coding" + a + " Correction: " + this.CORREZIONE_OFFSET.ToString());
                if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < this.ottimalemin)
                {
                    this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
                    this.animazione_correzione = "+";
                    RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
                }
                if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
                {
                    this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
                    this.animazione_correzione = "-";
                }
                return continua;
            }

            // ---- End string ----
            Form1.PrintLog("Correction limit reached");
            listView1.Items[this.INDICE_TEST].SubItems[4].Text = "Failed";
            this.stato_test[this.INDICE_TEST] = "Failed";
            CODING_IMPOSSIBLE[this.INIETTORE_DA_TESTARE] = true;
            listView1.Items[this.INDICE_TEST].BackColor = System.Drawing.Color.LightSkyBlue;
            listView1.Items[this.INDICE_TEST].SubItems[2].Text = this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].ToString("N2");
            Form1.PrintLog("Out Of Set in " + listView1.Items[this.INDICE_TEST].SubItems[2].Text);
            SaveTestRecord((listView1.Items[this.INDICE_TEST].SubItems[1].Text),
                (this.sogliamin.ToString("N2") + " - " + this.sogliamax.ToString("N2")),
                this.portate_rilevate, "Failed", Form1.datatest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].codifica);
            StoreCorrection(a);
            this.STEP_ATTUALE = 0;
            RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
            this.procedi_col_test = false;
            return continua;
        }

        /// <summary>
        /// Calcola i limiti della portata ottimale rispetto a quella dichiarata
        /// </summary>
        private void SetOptimalFlowBounds()
        {
            // Definisce il margine di errore consentito rispetto al nominale
            this.ottimalemin = ((Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].FlowRange / 10) * Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow);
            // Applica una tara alla portata minore
            this.ottimalemin = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.ottimalemin;
            // Definisce il margine di errore consentito rispetto al nominale
            this.ottimalemax = ((Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].FlowRange / 10) * Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow);
            // Applica una tara alla portata maggiore
            this.ottimalemax = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow + this.ottimalemax;
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse X
        /// </summary>
        private void RotateChartXUp(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle + 10 <= 115)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle += 10;
                }
                break;
            }
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse X
        /// </summary>
        private void RotateChartXDown(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle - 10 >= 0)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle -= 10;
                }
                break;
            }
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse Y
        /// </summary>
        private void RotateChartYUp(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle + 10 <= 115)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle += 10;
                }
                break;
            }
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse Y
        /// </summary>
        private void RotateChartYDown(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle - 10 >= 0)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle -= 10;
                }
                break;
            }
        }

        /// <summary>
        /// Canella un singolo report
        /// </summary>
        public void cancella_report_singolo(string P)
        {
            this.conn.Open();
            OleDbCommand eliminare_dawrExecute1 = new OleDbCommand("DELETE FROM dawrExecute1 WHERE idexec = ? and dsthdr = 'I' and recty = 'D'", this.conn);
            eliminare_dawrExecute1.Parameters.AddWithValue("idexec", Convert.ToInt32(P));
            eliminare_dawrExecute1.ExecuteNonQuery();
            TEMPO_RISPOSTA_RILEVATO[Convert.ToInt32(P)] = 0;
            this.conn.Close();
        }

        /// <summary>
        /// Cancella tutti i report
        /// </summary>
        public void cancella_reports()
        {
            this.conn.Open();
            OleDbCommand eliminare_dawrExecute1 = new OleDbCommand("DELETE FROM dawrExecute1 WHERE recty = 'D' and dsthdr = 'I'", this.conn);
            eliminare_dawrExecute1.ExecuteNonQuery();
            this.conn.Close();
        }
    }
}
