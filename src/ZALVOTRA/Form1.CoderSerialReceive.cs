/*
 * Handles the main form's menu clicks and the replies that arrive on its serial port. The menu
 * handlers open login dialogs, set static flags such as LOGIN, SIMULATORE and CODITEC_SENSOR, and
 * move the board or news panel in and out of panel_main. The serial handler routes each burst of
 * received bytes. When the C3I coder is locked, or the QR or ANSWER coder is connected, the bytes
 * go to ProcessSerialData. When the IIC coder is connected, byte 1 of the reply is parsed to check
 * the licence. Otherwise the bytes are only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;

using Connections;
using ZALVOTRA.Properties;
using Dundas.Gauges.WinControl;

namespace ZALVOTRA
{
  public partial class Form1 : Form, CommunicationMember
  {
    private void OnUserChangeClick(object A_0, EventArgs A_1)
    {
      Form1.LOGIN = StringTable.GetString(55591);
      Form1.cambiauser = true;
    }

    private void OnFirstLoginClick(object A_0, EventArgs A_1)
    {
      // The object initializer sets selezione before ShowDialog, so the modal dialog already has
      // it when it opens.
      new FormLogin()
      {
        selezione = StringTable.GetString(55596)
      }.ShowDialog();
    }

    private void OnSecondLoginClick(object A_0, EventArgs A_1)
    {
      new FormLogin()
      {
        selezione = StringTable.GetString(55609)
      }.ShowDialog();
    }

    private void OnBoardViewToggled(object A_0, EventArgs A_1)
    {
      // The panel moves only when LOGIN equals this table string; otherwise the menu check changes
      // with no visible effect.
      if (Form1.LOGIN != StringTable.GetString(55617))
      {
        return;
      }
      if (this.BoardMenuItem.Checked)
      {
        Form1.fboard.panel1.Parent = (Control) this.panel_main;
        Form1.fboard.panel1.BringToFront();
      }
      else
      {
        Form1.fboard.panel1.Parent = (Control) Form1.fboard;
      }
    }

    private void OnSimulatorToggled(object A_0, EventArgs A_1)
    {
      Form1.SIMULATORE = this.SimulatorMenuItem.Checked;
      // Blocking alarms are always the inverse of simulator mode.
      Form1.ALLARMI_BLOCCANTI = !Form1.SIMULATORE;
    }

    private void OnEmptyClick(object A_0, EventArgs A_1)
    {
    }


    private void OnStatusLabelToggled(object A_0, EventArgs A_1)
    {
      Form1.CODITEC_SENSOR = this.SensorMenuItem.Checked;
      // Checked enables the gauge and hides the label behind it; unchecked shows the label in
      // front and disables the gauge.
      if (Form1.CODITEC_SENSOR)
      {
        this.StatusLabel.SendToBack();
        ((Control) this.gaugeRAIL).Enabled = true;
        this.StatusLabel.Visible = false;
      }
      else
      {
        this.StatusLabel.BringToFront();
        ((Control) this.gaugeRAIL).Enabled = false;
        this.StatusLabel.Visible = true;
      }
    }

    private void OnNewsViewToggled(object A_0, EventArgs A_1)
    {
      // The panel's current parent decides the direction, so each click flips it between fnews and
      // panel_main.
      if ((object) Form1.fnews.panel1.Parent == (object) Form1.fnews)
      {
        Form1.fnews.panel1.Parent = (Control) this.panel_main;
        Form1.fnews.panel1.BringToFront();
        return;
      }
      Form1.fnews.panel1.Parent = (Control) Form1.fnews;
    }

    #region SERIALE DI COLLEGAMENTO CON IIC

    private void OnSerialDataReceived(object A_0, SerialDataReceivedEventArgs A_1)
    {
      if (Form1.Conn_C3I.IsLocked || Form1.QRCODER_CONNESSO || Form1.ANSWER_CONNESSO)
      {
        this.ProcessSerialData();
        return;
      }
      if (Form1.IICCODER_CONNESSO)
      {
        byte num1 = 0;
        try
        {
          // A reply shorter than two bytes makes buffer[1] throw, and the catch below logs it.
          var buffer = new byte[this.serialPort.BytesToRead];
          this.serialPort.Read(buffer, 0, buffer.Length);
          // Byte 1 selects the case: 1 checks version and serial, 50 stores the checksum from byte
          // 6, and any other value is ignored.
          num1 = buffer[1];
          if (num1 != 1)
          {
            if (num1 == 50)
            {
              // Both branches store cks_iic and set result_iic; a nonzero byte 5 also logs the
              // expiry and shows a message.
              if ((buffer[5] == 0 ? 0 : 1) == 0)
              {
                cks_iic = buffer[6];
                result_iic = true;
              }
              else
              {
                cks_iic = buffer[6];
                PrintLogDebug("LICENZA SCADUTA");
                result_iic = true;
                MessageBox.Show("Attenzione: licenza scaduta. Contattare " + Resources.AZIENDA, "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              }
            }
          }
          else
          {
            IIC_CODER_VERSION = System.Convert.ToString(buffer[5]);
            // For example, bytes 6 and 7 of 2 and 5 give 2 * 127 + 5 = 259.
            int num2 = (int) buffer[6] * (int) sbyte.MaxValue + (int) buffer[7];
            // The date is checked first; the serial is compared only while DATA_LICENZA_IIC is not
            // earlier than Realdatetime.
            if (Form1.DATA_LICENZA_IIC >= Form1.Realdatetime)
            {
              if (num2 == System.Convert.ToInt16(Form1.SN_LIC_IIC_CODER))
              {
                IIC_SERIAL_NUMBER = System.Convert.ToString(num2);
                Form1.LICENZA_IIC_OK = true;
              }
              else
              {
                Form1.LICENZA_IIC_OK = false;
                PrintLogDebug("Codice seriale IIC errato : " + num2.ToString());
                MessageBox.Show(StringTable.GetString(55720), "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              }
            }
            else
            {
              Form1.LICENZA_IIC_OK = false;
              PrintLogDebug("Licenza IIC scaduta : " + Form1.DATA_LICENZA_IIC.ToString());
              MessageBox.Show("ATTENZIONE: licenza scaduta!\r\nContattare " + Resources.AZIENDA + "(" + Resources.TEL + "/" + Resources.SITO_WEB + ")!", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
          }
        }
        catch (Exception ex)
        {
          // Errors are logged and not rethrown, so a bad reply ends only this event.
          PrintLogError("COLLEGAMENTO COM " + ex.Message);
        }
      }
      else
      {
        var buffer = new byte[this.serialPort.BytesToRead];
        this.serialPort.Read(buffer, 0, buffer.Length);
        // The bytes are logged as dotted decimals, so 1 and 50 give "1.50".
        var str2 = string.Join(".", ((IEnumerable<byte>)buffer).Select<byte, string>(x => x.ToString()).ToArray<string>());
        PrintLogError("Ric IIC " + str2);
      }
    }

    /// <summary>
    /// Takes a coder reply: its bytes are kept in risposta_seriale and, while the C3I coder is
    /// locked, added to Conn_C3I.WorkBuffer, whose fill StepCount counts. The coder path is then
    /// free for the next request.
    /// </summary>
    private void ProcessSerialData()
    {
      var buffer = new byte[this.serialPort.BytesToRead];
      this.serialPort.Read(buffer, 0, buffer.Length);
      // BitConverter.ToString gives hyphenated hex, so 0x01 and 0x32 give "01-32".
      this.risposta_seriale = BitConverter.ToString(buffer);
      if (Form1.Conn_C3I.IsLocked && Form1.Conn_C3I.WorkBuffer != null)
      {
        // The copy is capped at the space left: with a length of 10, a StepCount of 8 and 5 bytes
        // read, 2 are copied and StepCount becomes 10.
        int n = Math.Min(buffer.Length, Form1.Conn_C3I.WorkBuffer.Length - Form1.Conn_C3I.StepCount);
        Array.Copy(buffer, 0, Form1.Conn_C3I.WorkBuffer, Form1.Conn_C3I.StepCount, n);
        Form1.Conn_C3I.StepCount += n;
      }
      // This is set even when nothing was copied.
      Form1.vialibera_coder = true;
    }
    #endregion
  }
}
