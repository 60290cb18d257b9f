/*
 * Turns a measured injector response time into a coding request for the C3I coder and shows the
 * result on the six per-slot trackbars and labels. ApplyInjectorTiming reads row i of correzione
 * and derives a response setting, either from the slot's trackbar or as measured minus nominal
 * time. It clamps that setting to the C3I range, writes it back to the trackbar and then either
 * marks the code INCOMPLETO or passes everything to Conn_C3I.leggi_codici.
 * TRASFERIMENTO_CODING_DATA_SIEMENS_DA_C2I does only that last send, using a time the caller
 * supplies. The Sync handlers set a slot's trackbar to one of three preset values, and
 * disabilita_trackbars disables controls for certain Form1.MACHINE values. Injector slots are
 * numbered 1 to 6 in every shared array and in Form1.datiiniettore.
 */
using System;
using System.Windows.Forms;
 


namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
    private void ApplyInjectorTiming(int i)
    {
      // Each local holds one column of correzione row i; they are listed by local name, and the
      // leggi_codici call below puts them in column order 15 down to 1.
      float correz_1;
      float correz_2;
      float correz_3;
      float correz_5;
      float correz_6;
      float correz_7;
      float correz_8;
      float correz_9;
      float correz_10;
      float correz_11;
      float correz_12;
      float correz_13;
      float correz_14;
      float correz_15;
      float correz_16;
      float lsettaggio;
      try
      {
        // FORM_POIN is cleared before any early failure, so it is empty even when the catch block
        // ends the call.
        Form1.Conn_C3I.FORM_POIN = "";
        correz_1 = correzione[i, 4];
        correz_2 = correzione[i, 3];
        correz_3 = correzione[i, 2];
        correz_5 = correzione[i, 15];
        correz_6 = correzione[i, 10];
        correz_7 = correzione[i, 6];
        correz_8 = correzione[i, 9];
        correz_9 = correzione[i, 13];
        correz_10 = correzione[i, 14];
        correz_11 = correzione[i, 7];
        correz_12 = correzione[i, 5];
        correz_13 = correzione[i, 11];
        correz_14 = correzione[i, 12];
        correz_15 = correzione[i, 1];
        correz_16 = correzione[i, 8];
        // The measured response time comes first and is logged next to the injector's nominal
        // ResponseTime.
        lsettaggio = TEMPO_RISPOSTA_RILEVATO[i];
        Form1.PrintLog(StringVault.GetString(38009) + lsettaggio.ToString());
        Form1.PrintLog(StringVault.GetString(37980) + Form1.datiiniettore[i].ResponseTime.ToString());
        // correggi_tempo_risposta is a one-shot flag. When it is set, the value the operator left
        // on the slot's trackbar is used as is, with no nominal subtraction, and the flag is then
        // cleared.
        if (correggi_tempo_risposta)
        {
          // switch (i - 1) maps slot 1..6 to trackBar1..6. For any other i no case matches, and
          // lsettaggio keeps the raw measured time.
          switch (i - 1)
          {
            case 0:
              lsettaggio = (Int32)trackBar1.Value;
              break;
            case 1:
              lsettaggio = (Int32)trackBar2.Value;
              break;
            case 2:
              lsettaggio = (Int32)trackBar3.Value;
              break;
            case 3:
              lsettaggio = (Int32)trackBar4.Value;
              break;
            case 4:
              lsettaggio = (Int32)trackBar5.Value;
              break;
            case 5:
              lsettaggio = (Int32)trackBar6.Value;
              break;
          }
          Form1.PrintLog("Valore" + lsettaggio.ToString());
          correggi_tempo_risposta = false;
        }
        else
          lsettaggio -= Form1.datiiniettore[i].ResponseTime;
        // ILLEGAL_RT is reset on every call. CODING_IMPOSSIBLE is only ever set to true here, so a
        // true left from an earlier call still blocks the send below.
        ILLEGAL_RT[i] = false;
        // Out-of-range values are clamped to the nearest C3I limit and flagged, not rejected. For
        // example, if c3i_tim_positivo were 15, a setting of 20 becomes 15 and both flags are set.
        if (lsettaggio < c3i_tim_negativo)
        {
          lsettaggio = c3i_tim_negativo;
          ILLEGAL_RT[i] = true;
          Form1.PrintLog("Valore" + lsettaggio.ToString());
          CODING_IMPOSSIBLE[i] = true;
          Form1.PrintLog("Tempo di risposta minore del minimo tempo C3I" + c3i_tim_negativo.ToString());
        }
        if (lsettaggio > c3i_tim_positivo)
        {
          lsettaggio = c3i_tim_positivo;
          ILLEGAL_RT[i] = true;
          Form1.PrintLog("Valore" + lsettaggio.ToString());
          CODING_IMPOSSIBLE[i] = true;
          Form1.PrintLog("Tempo di risposta maggiore del massimo tempo C3I" + c3i_tim_positivo.ToString());
        }
        // The clamped setting is written back so the slider shows what will be coded. If it lies
        // outside the trackbar's Minimum/Maximum, WinForms throws ArgumentOutOfRangeException and
        // the catch block marks the code INCOMPLETO.
        switch (i - 1)
        {
          case 0:
            trackBar1.Value = (Int32)lsettaggio;
            break;
          case 1:
            trackBar2.Value = (Int32)lsettaggio;
            break;
          case 2:
            trackBar3.Value = (Int32)lsettaggio;
            break;
          case 3:
            trackBar4.Value = (Int32)lsettaggio;
            break;
          case 4:
            trackBar5.Value = (Int32)lsettaggio;
            break;
          case 5:
            trackBar6.Value = (Int32)lsettaggio;
            break;
        }
        // Scales the setting by the ratio of two IntConstants.dfi values into a short.
        // Convert.ToInt16 rounds to the nearest integer and throws OverflowException outside the
        // short range, which the catch also handles.
        TEMPO_RISPOSTA_PERCENTUALE[i] = Convert.ToInt16(IntConstants.dfi(10) * lsettaggio / IntConstants.dfi(71));
        // Only the label pair for slot i is updated. label_cN receives "mS", and that non-empty
        // text is what later lets the matching Sync handler act.
        switch (i - 1)
        {
          case 0:
            label_c1.Text = "mS";
            // The sign is built explicitly: 4 shows "+4", -3 shows "-3" (Abs plus a "-" prefix),
            // and 0 shows a bare "-".
            if (TEMPO_RISPOSTA_PERCENTUALE[1] > 0)
              label_p1.Text = "+" + TEMPO_RISPOSTA_PERCENTUALE[1].ToString();
            else if (TEMPO_RISPOSTA_PERCENTUALE[1] < 0)
              label_p1.Text = "-" + (System.Math.Abs(TEMPO_RISPOSTA_PERCENTUALE[1])).ToString();
            else
              label_p1.Text = "-";
            break;
          case 1:
            label_c2.Text = "mS";
            if (TEMPO_RISPOSTA_PERCENTUALE[2] > 0)
              label_p2.Text = "+" + TEMPO_RISPOSTA_PERCENTUALE[2].ToString();
            else if (TEMPO_RISPOSTA_PERCENTUALE[2] < 0)
              label_p2.Text = "-" + (System.Math.Abs(TEMPO_RISPOSTA_PERCENTUALE[2])).ToString();
            else
              label_p2.Text = "-";
            break;
          case 2:
            label_c3.Text = "mS";
            if (TEMPO_RISPOSTA_PERCENTUALE[3] > 0)
              label_p3.Text = "+" + TEMPO_RISPOSTA_PERCENTUALE[3].ToString();
            else if (TEMPO_RISPOSTA_PERCENTUALE[3] < 0)
              label_p3.Text = "-" + (System.Math.Abs(TEMPO_RISPOSTA_PERCENTUALE[3])).ToString();
            else
              label_p3.Text = "-";
            break;
          case 3:
            label_c4.Text = "mS";
            if (TEMPO_RISPOSTA_PERCENTUALE[4] > 0)
              label_p4.Text = "+" + TEMPO_RISPOSTA_PERCENTUALE[4].ToString();
            else if (TEMPO_RISPOSTA_PERCENTUALE[4] < 0)
              label_p4.Text = "-" + (System.Math.Abs(TEMPO_RISPOSTA_PERCENTUALE[4])).ToString();
            else
              label_p4.Text = "-";
            break;
          case 4:
            label_c5.Text = "mS";
            if (TEMPO_RISPOSTA_PERCENTUALE[5] > 0)
              label_p5.Text = "+" + TEMPO_RISPOSTA_PERCENTUALE[5].ToString();
            else if (TEMPO_RISPOSTA_PERCENTUALE[5] < 0)
              label_p5.Text = "-" + (System.Math.Abs(TEMPO_RISPOSTA_PERCENTUALE[5])).ToString();
            else
              label_p5.Text = "-";
            break;
          case 5:
            label_c6.Text = "mS";
            if (TEMPO_RISPOSTA_PERCENTUALE[6] > 0)
              label_p6.Text = "+" + TEMPO_RISPOSTA_PERCENTUALE[6].ToString();
            else if (TEMPO_RISPOSTA_PERCENTUALE[6] < 0)
              label_p6.Text = "-" + (System.Math.Abs(TEMPO_RISPOSTA_PERCENTUALE[6])).ToString();
            else
              label_p6.Text = "-";
            break;
        }
        // One-sided bounds. Column 13 (correz_9) is raised to at least dfi(64) and column 11
        // (correz_13) is capped at dfi(81); no other column is altered.
        if (correz_9 < IntConstants.dfi(64))
          correz_9 = IntConstants.dfi(64);
        if (correz_13 > IntConstants.dfi(81))
          correz_13 = IntConstants.dfi(81);
        // When coding is impossible, nothing is sent to the coder; the injector's CODICE and the
        // label show a placeholder instead.
        if (CODING_IMPOSSIBLE[i] == true)
        {
          Form1.datiiniettore[i].CODICE = "INCOMPLETO";
          label_newcode.Text = "INCOMPLETO";
          // A clamped response time replaces INCOMPLETO with the text from StringVault entry
          // 38704, so that case shows a different message from other blocked cases.
          if (ILLEGAL_RT[i] == true)
          {
            Form1.datiiniettore[i].CODICE = StringVault.GetString(38704);
            label_newcode.Text = StringVault.GetString(38704);
          }
        }
        else
        {
          // The slot number goes into shared Form1 state before leggi_codici is called, so it is
          // already set while the coder call runs.
          Form1.iniettore_C3I = i;
          // Arguments are the clamped setting, the injector's CheckSum_M, then correzione columns
          // 15 down to 1, the same order as TRASFERIMENTO_CODING_DATA_SIEMENS_DA_C2I.
          Form1.Conn_C3I.leggi_codici(lsettaggio, Form1.datiiniettore[i].CheckSum_M, correz_5, correz_10, correz_9, correz_14, correz_13, correz_6, correz_8, correz_16, correz_11, correz_7, correz_12, correz_1, correz_2, correz_3, correz_15);
        }
      }
      catch (Exception)
      {
        // Any exception in the steps above, including trackbar range and short conversion
        // failures, leaves the injector's code INCOMPLETO. Labels that were already updated keep
        // their new text.
        Form1.datiiniettore[i].CODICE = "INCOMPLETO";
        label_newcode.Text = "INCOMPLETO";
      }
    }
    /// <summary>
    /// SIEMENS coding other than "4 Point" (C2I): like ApplyInjectorTiming, sends the coder row i
    /// of correzione (columns 15 down to 1) after the response time worked out by the caller.
    /// </summary>
    private void TRASFERIMENTO_CODING_DATA_SIEMENS_DA_C2I(int i, int tempo_risposta)
    {
      // The check runs before anything else. Unlike ApplyInjectorTiming, this path applies no C3I
      // time clamp, no column 13/11 bounds and no exception handling.
      if (CODING_IMPOSSIBLE[i] == true)
      {
        Form1.datiiniettore[i].CODICE = "INCOMPLETO";
        label_newcode.Text = "INCOMPLETO";
        return;
      }
      // The same shared-state order as ApplyInjectorTiming: FORM_POIN is cleared and iniettore_C3I
      // is set before leggi_codici.
      Form1.Conn_C3I.FORM_POIN = "";
      Form1.iniettore_C3I = i;
      Form1.Conn_C3I.leggi_codici(tempo_risposta, Form1.datiiniettore[i].CheckSum_M, correzione[i, 15], correzione[i, 14], correzione[i, 13], correzione[i, 12], correzione[i, 11], correzione[i, 10], correzione[i, 9], correzione[i, 8], correzione[i, 7], correzione[i, 6], correzione[i, 5], correzione[i, 4], correzione[i, 3], correzione[i, 2], correzione[i, 1]);
    }
    private void HandleInjectorEventA(object sender, EventArgs e)
    {
    }

    private void HandleInjectorEventB(object sender, EventArgs e)
    {
    }

    private void HandleInjectorEventC(object sender, EventArgs e)
    {
    }

    private void HandleInjectorEventD(object sender, EventArgs e)
    {
    }

    private void HandleInjectorEventE(object sender, EventArgs e)
    {
    }

    private void HandleInjectorEventF(object sender, EventArgs e)
    {
    }

    private void SelectInjectorItemByText(object sender, EventArgs e)
    {
      Int32 indice;
      string testo = textBox_inj.Text;
      // FindString with -1 searches from the first item for an entry that starts with the typed
      // text, ignoring case. When nothing matches it returns -1, and the current selection is left
      // unchanged.
      indice = InjectorListBox.FindString(testo, -1);
      if (indice != -1)
        InjectorListBox.SetSelected(indice, true);
    }

    /// <summary>
    /// Sync handlers act only when label_cN is non-empty, which ApplyInjectorTiming ensures by
    /// writing "mS", and when that slot's upper-cased Manufacturer equals one fixed string exactly.
    /// This variant moves the slider to 0 and then calls the slot's RefreshTrackBar handler with
    /// null arguments.
    /// </summary>
    private void SyncTrackBar1WithLabel(object sender, EventArgs e)
    {
      Int32 l_comando = label_c1.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[1].Manufacturer.ToUpper() == "BOSCH")
        {
          trackBar1.Value = 0;
          RefreshTrackBar1(null, null);
        }
    }

    private void SyncTrackBar2WithLabel(object sender, EventArgs e)
    {
      Int32 l_comando = label_c2.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[2].Manufacturer.ToUpper() == "DENSO")
        {
          trackBar2.Value = 0;
          RefreshTrackBar2(null, null);
        }
    }

    private void SyncTrackBar3WithLabel(object sender, EventArgs e)
    {
      Int32 l_comando = label_c3.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[3].Manufacturer.ToUpper() == "SIEMENS")
        {
          trackBar3.Value = 0;
          RefreshTrackBar3(null, null);
        }
    }

    private void SyncTrackBar4WithLabel(object sender, EventArgs e)
    {
      Int32 l_comando = label_c4.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[4].Manufacturer.ToUpper() == "DELP")
        {
          trackBar4.Value = 0;
          RefreshTrackBar4(null, null);
        }
    }

    private void SyncTrackBar5WithLabel(object sender, EventArgs e)
    {
      Int32 l_comando = label_c5.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[5].Manufacturer.ToUpper() == "DELP")
        {
          trackBar5.Value = 0;
          RefreshTrackBar5(null, null);
        }
    }

    private void SyncTrackBar6WithLabel(object sender, EventArgs e)
    {
      Int32 l_comando = label_c6.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[6].Manufacturer.ToUpper() == "DELPHI DIESEL SYSTEM")
        {
          trackBar6.Value = 0;
          RefreshTrackBar6(null, null);
        }
    }

    /// <summary>
    /// Variant B has the same guard as the plain Sync handlers but sets the slider to
    /// IntConstants.cvd(771). Setting a value outside the trackbar range throws, and nothing here
    /// catches it.
    /// </summary>
    private void SyncTrackBar1WithLabelVariantB(object sender, EventArgs e)
    {
      Int32 l_comando = label_c1.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[1].Manufacturer.ToUpper() == "BOSCH")
        {
          trackBar1.Value = IntConstants.cvd(771);
          RefreshTrackBar1(null, null);
        }
    }

    private void SyncTrackBar2WithLabelVariantB(object sender, EventArgs e)
    {
      Int32 l_comando = label_c2.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[2].Manufacturer.ToUpper() == "DENSO")
        {
          trackBar2.Value = IntConstants.cvd(771);
          RefreshTrackBar2(null, null);
        }
    }

    private void SyncTrackBar3WithLabelVariantB(object sender, EventArgs e)
    {
      Int32 l_comando = label_c3.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[3].Manufacturer.ToUpper() == "SIEMENS")
        {
          trackBar3.Value = IntConstants.cvd(771);
          RefreshTrackBar3(null, null);
        }
    }

    private void SyncTrackBar4WithLabelVariantB(object sender, EventArgs e)
    {
      Int32 l_comando = label_c4.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[4].Manufacturer.ToUpper() == "DELP")
        {
          trackBar4.Value = IntConstants.cvd(771);
          RefreshTrackBar4(null, null);
        }
    }

    private void SyncTrackBar5WithLabelVariantB(object sender, EventArgs e)
    {
      Int32 l_comando = label_c5.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[5].Manufacturer.ToUpper() == "DELP")
        {
          trackBar5.Value = IntConstants.cvd(771);
          RefreshTrackBar5(null, null);
        }
    }

    private void SyncTrackBar6WithLabelVariantB(object sender, EventArgs e)
    {
      Int32 l_comando = label_c6.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[6].Manufacturer.ToUpper() == "DELPHI DIESEL SYSTEM")
        {
          trackBar6.Value = IntConstants.cvd(771);
          RefreshTrackBar6(null, null);
        }
    }

    /// <summary>
    /// Variant C has the same guard again and sets the slider to IntConstants.cvd(108).
    /// </summary>
    private void SyncTrackBar1WithLabelVariantC(object sender, EventArgs e)
    {
      Int32 l_comando = label_c1.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[1].Manufacturer.ToUpper() == "BOSCH")
        {
          trackBar1.Value = IntConstants.cvd(108);
          RefreshTrackBar1(null, null);
        }
    }

    private void SyncTrackBar2WithLabelVariantC(object sender, EventArgs e)
    {
      Int32 l_comando = label_c2.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[2].Manufacturer.ToUpper() == "DENSO")
        {
          trackBar2.Value = IntConstants.cvd(108);
          RefreshTrackBar2(null, null);
        }
    }

    private void SyncTrackBar3WithLabelVariantC(object sender, EventArgs e)
    {
      Int32 l_comando = label_c3.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[3].Manufacturer.ToUpper() == "SIEMENS")
        {
          trackBar3.Value = IntConstants.cvd(108);
          RefreshTrackBar3(null, null);
        }
    }

    private void SyncTrackBar4WithLabelVariantC(object sender, EventArgs e)
    {
      Int32 l_comando = label_c4.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[4].Manufacturer.ToUpper() == "DELP")
        {
          trackBar4.Value = IntConstants.cvd(108);
          RefreshTrackBar4(null, null);
        }
    }

    private void SyncTrackBar5WithLabelVariantC(object sender, EventArgs e)
    {
      Int32 l_comando = label_c5.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[5].Manufacturer.ToUpper() == "DELP")
        {
          trackBar5.Value = IntConstants.cvd(108);
          RefreshTrackBar5(null, null);
        }
    }

    private void SyncTrackBar6WithLabelVariantC(object sender, EventArgs e)
    {
      Int32 l_comando = label_c6.Text.Length;
      if (l_comando > 0)
        if (Form1.datiiniettore[6].Manufacturer.ToUpper() == "DELPHI DIESEL SYSTEM")
        {
          trackBar6.Value = IntConstants.cvd(108);
          RefreshTrackBar6(null, null);
        }
    }

    /// <summary>
    /// The two checks are independent and only disable controls; nothing here re-enables them.
    /// Callers that switch machine type have to restore Enabled themselves.
    /// </summary>
    public void disabilita_trackbars()
    {
      // For these three machine types, every trackbar except trackBar1 is disabled, along with
      // injector buttons 4-6 and all six coding and point buttons. trackBar1 and buttonInj1-3 stay
      // as they were.
      if ((Form1.MACHINE.ToUpper() == "ALL_BI") || (Form1.MACHINE.ToUpper() == "ALL_ENI") || (Form1.MACHINE.ToUpper() == "1_TRONIC"))
      {
        trackBar2.Enabled = false;
        trackBar3.Enabled = false;
        trackBar4.Enabled = false;
        trackBar5.Enabled = false;
        trackBar6.Enabled = false;
        buttonInj4.Enabled = false;
        buttonInj5.Enabled = false;
        buttonInj6.Enabled = false;
        buttonCoding1.Enabled = false;
        buttonCoding2.Enabled = false;
        buttonCoding3.Enabled = false;
        buttonCoding4.Enabled = false;
        buttonCoding5.Enabled = false;
        buttonCoding6.Enabled = false;
        buttonPoint1.Enabled = false;
        buttonPoint2.Enabled = false;
        buttonPoint3.Enabled = false;
        buttonPoint4.Enabled = false;
        buttonPoint5.Enabled = false;
        buttonPoint6.Enabled = false;
      }
      // MZ_B1 and MZ_B2 lose only the sixth trackbar and point buttons 4-6; the coding buttons are
      // left untouched.
      if ((Form1.MACHINE.ToUpper() == "MZ_B2") || (Form1.MACHINE.ToUpper() == "MZ_B1"))
      {
        trackBar6.Enabled = false;
        buttonPoint4.Enabled = false;
        buttonPoint6.Enabled = false;
        buttonPoint5.Enabled = false;
      }
    }

    private void RefreshTrackBar1(object sender, MouseEventArgs e)
    {
    }

    private void RefreshTrackBar2(object sender, MouseEventArgs e)
    {
    }

    private void RefreshTrackBar3(object sender, MouseEventArgs e)
    {
    }

    private void RefreshTrackBar4(object sender, MouseEventArgs e)
    {
    }

    private void RefreshTrackBar5(object sender, MouseEventArgs e)
    {
    }

    private void RefreshTrackBar6(object sender, MouseEventArgs e)
    {
    }
    }
}
