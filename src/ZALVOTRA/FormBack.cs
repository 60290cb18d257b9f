/*
 * Shows a borderless, topmost window whose message is chosen by Form1.LINGUA and ends with the
 * current value of Form1.timer_show_message. Load shows the message and starts the timer. Each
 * tick then shows or clears the text in turn, so the message blinks. Closing the form stops the
 * timer.
 */
using System;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public partial class FormBack : Form
    {
        /// <summary>
        /// Starts at zero, so the first tick makes it 1 and shows the message.
        /// </summary>
        private int blinkCounter;

        public FormBack()
        {
            InitializeComponent();
        }

        private void FormBack_Load(object sender, EventArgs e)
        {
            ShowMessage();
            tmrClosingForm.Start();
        }

        private void tmrClosingForm_Tick(object sender, EventArgs e)
        {
            // If the counter ever wraps to negative, odd values give -1 from %, which is still
            // non-zero, so the alternation holds.
            blinkCounter = blinkCounter + 1;

            //the message blinks: shown on odd ticks, hidden on even ticks
            if (blinkCounter % 2 != 0)
            {
                ShowMessage();
            }
            else
            {
                lblMessage.Text = "";
            }
        }

        private void FormBack_FormClosing(object sender, FormClosingEventArgs e)
        {
            tmrClosingForm.Stop();
        }

        private void ShowMessage()
        {
            string language = Form1.LINGUA;
            string message;

            // Nine language values are checked in turn, each with its own message.
            if (language == StringTable.cva(10734))
            {
                message = StringTable.cva(10258);
            }
            else if (language == StringTable.cva(10738))
            {
                message = StringTable.cva(10320);
            }
            else if (language == StringTable.cva(10742))
            {
                message = StringTable.cva(10450);
            }
            else if (language == StringTable.cva(10746))
            {
                message = StringTable.cva(11040);
            }
            else if (language == StringTable.cva(10750))
            {
                message = StringTable.cva(11116);
            }
            else if (language == StringTable.cva(10242))
            {
                message = StringTable.cva(11182);
            }
            else if (language == StringTable.cva(10246))
            {
                message = StringTable.cva(11261);
            }
            else if (language == StringTable.cva(10250))
            {
                message = StringTable.cva(10825);
            }
            else if (language == StringTable.cva(10254))
            {
                message = StringTable.cva(10897);
            }
            else
            {
                // With an unknown language the text is left as it is, so after the first even tick
                // the label stays blank.
                return;
            }

            // The number is read again on each call, so every odd tick shows its current value,
            // appended with no separator.
            lblMessage.Text = message + Form1.timer_show_message.ToString();
        }
    }
}
