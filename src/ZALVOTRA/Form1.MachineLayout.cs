/*
 * Adapts the main window and its companion forms to the machine model named in MACHINE. It first
 * rescales the speed gauges on this form and on FreeTestForm to MAX_SPEED. It then compares the
 * trimmed model name against vault strings, and the one matching branch sets Enabled, Visible,
 * text and colours of controls across four forms, removes tab pages, and sets the channel count
 * plus several flag fields. After the branch it loads a status light image and resets the pump
 * report, and last it rescales the pressure gauges to MAX_BAR. Tab pages are removed rather than
 * hidden, so a second call would remove further pages.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using Connections;
using System.Xml.Serialization;
using Db4objects.Db4o;

namespace ZALVOTRA
{
    public partial class Form1 : Form, Connections.CommunicationMember
    {
        /// <summary>
        /// Takes no parameters and reads MACHINE, MAX_SPEED, MAX_BAR and PUMP_BACKFLOW, so those
        /// fields must hold their values before the call. FreeTestForm, InjectorTestForm,
        /// ReportsForm and PumpTestForm must already exist, because their controls are set
        /// directly, and the speed gauge lines run outside any try.
        /// </summary>
        private void ConfigureMachineView()
        {
            // The speed scale maximum is set first because the interval and minor tick below are
            // computed from MAX_SPEED and from this scale's Interval.
            gaugeDial2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = MAX_SPEED;
            // The quotient is cast to int, so any fractional part is dropped. A quotient of 12.8,
            // for example, gives a major step of 12, and the last label may then fall short of the
            // maximum.
            gaugeDial2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval = ((int)(MAX_SPEED / IntConstants.dfi(54)));
            // Reads back the Interval assigned just above, so this assignment must stay after it.
            // The minor step is that major step divided by dfj(37), again truncated: a major step
            // of 12 with a divisor giving 2.4 becomes 5.
            gaugeDial2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].MinorTickMark.Interval = (int)(gaugeDial2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval / IntConstants.dfj(37));
            // The range end follows the new maximum, so the range reaches the top of the rescaled
            // dial instead of stopping at its previous end value.
            gaugeDial2.CircularGauges[IntConstants.cvd(2)].Ranges[IntConstants.cvd(1)].EndValue = MAX_SPEED;

            // The FreeTestForm speed gauge gets the same maximum but its own divisor and a fixed
            // minor tick, so its tick layout does not depend on gaugeDial2's interval.
            FreeTestForm.gaugerpm.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = MAX_SPEED;
            FreeTestForm.gaugerpm.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval = ((int)(MAX_SPEED / IntConstants.dfi(92)));
            FreeTestForm.gaugerpm.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].MinorTickMark.Interval = IntConstants.dfj(4);

            // The second FreeTestForm speed gauge receives exactly the same three settings as the
            // first, so both dials share one scale and their readings line up.
            FreeTestForm.gaugerpm2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = MAX_SPEED;
            FreeTestForm.gaugerpm2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval = ((int)(MAX_SPEED / IntConstants.dfi(92)));
            FreeTestForm.gaugerpm2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].MinorTickMark.Interval = IntConstants.dfj(4);

            // Both captions follow PUMP_BACKFLOW directly and are set before the model branches;
            // no branch below touches them again.
            captionLabel56.Visible = PUMP_BACKFLOW;
            captionLabel55.Visible = PUMP_BACKFLOW;

            // The logged name is trimmed the same way as the value compared below, so the log
            // shows exactly the string the branches test.
            PrintLog(StringVault.GetString(64299) + MACHINE.Trim());
            // Everything from the model comparison to the report reset sits inside this try. An
            // exception at any step, such as Image.FromFile not finding its file or RemoveAt
            // getting an index past the page count, abandons the rest of the branch, the status
            // light and the report reset, leaving the layout partly applied.
            try
            {
                // Trimming once here means leading or trailing spaces or a newline in the
                // configured name do not block a match. The == comparisons are ordinal and
                // case-sensitive, so a name that differs only in letter case matches no branch.
                string machine = MACHINE.Trim();
                // Two model names share this branch and get an identical layout. The next branch
                // repeats the same assignments for a third name, except that captionLabel48 gets
                // different text and captionLabel44's text is left alone.
                if (machine == StringVault.GetString(64314) || machine == StringVault.GetString(64322))
                {
                    // RICHIEDI_VELOCITA is a field, so the value chosen here persists after this
                    // method returns; branches that do not assign it leave its earlier value.
                    RICHIEDI_VELOCITA = IntConstants.cvd(2) != 0;
                    // In this branch captionLabel48 shows the same vault string as the first model
                    // name the branch tests for.
                    captionLabel48.Text = StringVault.GetString(64314);
                    label_iniettore_corrente.Visible = IntConstants.cvd(2) != 0;
                    label_injtype.Visible = IntConstants.cvd(2) != 0;
                    buttonAction2.Visible = IntConstants.cvd(2) != 0;
                    // captionLabel44 takes visibility from cvd(4) rather than cvd(2) like its
                    // neighbours, then gets text and is raised in z-order.
                    captionLabel44.Visible = IntConstants.cvd(4) != 0;
                    captionLabel44.Text = StringVault.GetString(64314);
                    // BringToFront moves the label to the top of its parent's z-order, so it is
                    // painted above sibling controls that overlap its bounds.
                    captionLabel44.BringToFront();
                    captionLabel53.Visible = IntConstants.cvd(2) != 0;
                    captionLabel54.Visible = IntConstants.cvd(2) != 0;
                    label123.Visible = IntConstants.cvd(2) != 0;
                    captionLabel46.Visible = IntConstants.cvd(2) != 0;
                    captionLabel7.Text = StringVault.GetString(64414);
                    // gaugeDial4's scale maximum and indicator decimals are changed only in this
                    // branch and the next. Other models keep whatever values the gauge already
                    // had.
                    gaugeDial4.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = IntConstants.dfj(37);
                    gaugeDial4.NumericIndicators[IntConstants.cvd(2)].Decimals = IntConstants.cvd(5);
                    gaugeDial3.Visible = IntConstants.cvd(2) != 0;
                    // The tank and pump temperature gauges and caption 45 share one constant, so
                    // they appear or vanish together.
                    gaugepcr_temptank.Visible = IntConstants.cvd(4) != 0;
                    captionLabel45.Visible = IntConstants.cvd(4) != 0;
                    gaugepcr_temppump.Visible = IntConstants.cvd(4) != 0;
                    indicatorPicture18.Visible = IntConstants.cvd(2) != 0;
                    indicatorPicture19.Visible = IntConstants.cvd(2) != 0;
                    // The path is the executable folder joined to a vault-held relative path.
                    // Image.FromFile throws if the file is missing and, being inside the try,
                    // stops the remaining layout; GDI+ also keeps the file locked while the image
                    // is in use.
                    F4ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64434));
                    // The box's Enabled state, caption 3's text and the F4_DISABLED field are set
                    // together. The field keeps the choice available after the method returns.
                    F4ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel3.Text = StringVault.GetString(64453);
                    F4_DISABLED = IntConstants.cvd(4) != 0;
                    // RemoveAt shifts every later page down by one, so the second removal indexes
                    // the list as it stands after the first. Swapping the two calls would remove a
                    // different page, and an index beyond the remaining count throws
                    // ArgumentOutOfRangeException, which the catch below logs.
                    FreeTestForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(1));
                    FreeTestForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(4));
                    // ReportsForm loses a page too. Because pages are removed rather than hidden,
                    // calling this method again would strip further pages from both forms.
                    ReportsForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(4));
                }
                else if (machine == StringVault.GetString(64334))
                {
                    // This mirrors the previous branch assignment for assignment, apart from
                    // captionLabel48's text and captionLabel44's text. A change made to one of
                    // these two layouts is not picked up by the other.
                    RICHIEDI_VELOCITA = IntConstants.cvd(2) != 0;
                    captionLabel48.Text = StringVault.GetString(64456);
                    label_iniettore_corrente.Visible = IntConstants.cvd(2) != 0;
                    label_injtype.Visible = IntConstants.cvd(2) != 0;
                    buttonAction2.Visible = IntConstants.cvd(2) != 0;
                    captionLabel44.Visible = IntConstants.cvd(4) != 0;
                    captionLabel44.BringToFront();
                    captionLabel53.Visible = IntConstants.cvd(2) != 0;
                    captionLabel54.Visible = IntConstants.cvd(2) != 0;
                    label123.Visible = IntConstants.cvd(2) != 0;
                    captionLabel46.Visible = IntConstants.cvd(2) != 0;
                    captionLabel7.Text = StringVault.GetString(64414);
                    gaugeDial4.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = IntConstants.dfj(37);
                    gaugeDial4.NumericIndicators[IntConstants.cvd(2)].Decimals = IntConstants.cvd(5);
                    gaugeDial3.Visible = IntConstants.cvd(2) != 0;
                    gaugepcr_temptank.Visible = IntConstants.cvd(4) != 0;
                    captionLabel45.Visible = IntConstants.cvd(4) != 0;
                    gaugepcr_temppump.Visible = IntConstants.cvd(4) != 0;
                    indicatorPicture18.Visible = IntConstants.cvd(2) != 0;
                    indicatorPicture19.Visible = IntConstants.cvd(2) != 0;
                    F4ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64434));
                    F4ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel3.Text = StringVault.GetString(64453);
                    F4_DISABLED = IntConstants.cvd(4) != 0;
                    FreeTestForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(1));
                    FreeTestForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(4));
                    ReportsForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(4));
                }
                else if (machine == StringVault.GetString(64342))
                {
                    // number_of_channel is set in every branch except the first two, which leave
                    // whatever value it held before this method ran.
                    number_of_channel = IntConstants.cvd(4);
                    captionLabel48.Text = StringVault.GetString(64342);
                    // Both dials take Enabled from cvd(2), while captions 31 and 30 take
                    // visibility from cvd(4) and are raised above overlapping siblings.
                    gaugeDial1.Enabled = IntConstants.cvd(2) != 0;
                    gaugeDial2.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel31.Visible = IntConstants.cvd(4) != 0;
                    captionLabel31.BringToFront();
                    captionLabel30.Visible = IntConstants.cvd(4) != 0;
                    captionLabel30.BringToFront();
                    // The F2 and F3 boxes are handled alike. Each loads an image from the startup
                    // folder, takes Enabled from cvd(2), receives the same caption text (vault
                    // 64453) used for the F4 and F5 captions, and sets its matching *_DISABLED
                    // field.
                    F2ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64038));
                    F2ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel13.Text = StringVault.GetString(64453);
                    F2_DISABLED = IntConstants.cvd(4) != 0;
                    F3ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64057));
                    F3ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel4.Text = StringVault.GetString(64453);
                    F3_DISABLED = IntConstants.cvd(4) != 0;
                    // InjectorTestForm positions 2 to 6 are handled identically: the button,
                    // label, text box and erase button each take Enabled from cvd(2) and a gray
                    // BackColor. The buttons also lose their background image, which is what lets
                    // the gray BackColor show through.
                    InjectorTestForm.button_p2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p2.BackgroundImage = null;
                    InjectorTestForm.button_p2.BackColor = Color.Gray;
                    InjectorTestForm.label_inj2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj2.BackColor = Color.Gray;
                    InjectorTestForm.textBox2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox2.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p2.BackgroundImage = null;
                    InjectorTestForm.button_erase_p2.BackColor = Color.Gray;
                    InjectorTestForm.button_p3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p3.BackgroundImage = null;
                    InjectorTestForm.button_p3.BackColor = Color.Gray;
                    InjectorTestForm.label_inj3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj3.BackColor = Color.Gray;
                    InjectorTestForm.textBox3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox3.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p3.BackgroundImage = null;
                    InjectorTestForm.button_erase_p3.BackColor = Color.Gray;
                    InjectorTestForm.button_p4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p4.BackgroundImage = null;
                    InjectorTestForm.button_p4.BackColor = Color.Gray;
                    InjectorTestForm.label_inj4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj4.BackColor = Color.Gray;
                    InjectorTestForm.textBox4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox4.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p4.BackgroundImage = null;
                    InjectorTestForm.button_erase_p4.BackColor = Color.Gray;
                    InjectorTestForm.button_p5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p5.BackgroundImage = null;
                    InjectorTestForm.button_p5.BackColor = Color.Gray;
                    InjectorTestForm.label_inj5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj5.BackColor = Color.Gray;
                    InjectorTestForm.textBox5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox5.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p5.BackgroundImage = null;
                    InjectorTestForm.button_erase_p5.BackColor = Color.Gray;
                    InjectorTestForm.button_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p6.BackgroundImage = null;
                    InjectorTestForm.button_p6.BackColor = Color.Gray;
                    InjectorTestForm.label_inj6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj6.BackColor = Color.Gray;
                    InjectorTestForm.textBox6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox6.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p6.BackgroundImage = null;
                    InjectorTestForm.button_erase_p6.BackColor = Color.Gray;
                    // The test list boxes for positions 2 to 6 are only recoloured; their Enabled
                    // state is not set here.
                    InjectorTestForm.listBox_test2.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test3.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test4.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test5.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test6.BackColor = Color.Gray;
                    // The add-all and remove-all buttons for positions 2 to 6 get the same three
                    // settings as the position buttons above.
                    InjectorTestForm.button_addall2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall2.BackgroundImage = null;
                    InjectorTestForm.button_addall2.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall2.BackgroundImage = null;
                    InjectorTestForm.button_removeall2.BackColor = Color.Gray;
                    InjectorTestForm.button_addall3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall3.BackgroundImage = null;
                    InjectorTestForm.button_addall3.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall3.BackgroundImage = null;
                    InjectorTestForm.button_removeall3.BackColor = Color.Gray;
                    InjectorTestForm.button_addall4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall4.BackgroundImage = null;
                    InjectorTestForm.button_addall4.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall4.BackgroundImage = null;
                    InjectorTestForm.button_removeall4.BackColor = Color.Gray;
                    InjectorTestForm.button_addall5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall5.BackgroundImage = null;
                    InjectorTestForm.button_addall5.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall5.BackgroundImage = null;
                    InjectorTestForm.button_removeall5.BackColor = Color.Gray;
                    InjectorTestForm.button_addall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall6.BackgroundImage = null;
                    InjectorTestForm.button_addall6.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall6.BackgroundImage = null;
                    InjectorTestForm.button_removeall6.BackColor = Color.Gray;
                    // The c and p labels for positions 2 to 6 only have Enabled set, with no
                    // colour change. The next model's branch repeats the position controls but
                    // omits these ten labels.
                    InjectorTestForm.label_c2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_c3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_c4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_c5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_c6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_p2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_p3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_p4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_p5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_p6.Enabled = IntConstants.cvd(2) != 0;
                    // disabilita_trackbars is a method of InjectorTestForm. This branch calls it
                    // after the per-position controls are set, and five branches in all call it.
                    InjectorTestForm.disabilita_trackbars();
                    // Caption 11 and F5_DISABLED are set here without any F5 box control being
                    // touched in this method.
                    captionLabel11.Text = StringVault.GetString(64453);
                    F5_DISABLED = IntConstants.cvd(4) != 0;
                    // This branch removes a single page from FreeTestForm and from ReportsForm, at
                    // index cvd(2). The first two branches remove pages at cvd(1) and cvd(4)
                    // instead.
                    FreeTestForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(2));
                    // On FreeTestForm, label9 gets new text, the second speed gauge and its set
                    // button take Enabled from cvd(2), and the second speed label takes Visible
                    // from it.
                    FreeTestForm.label9.Text = StringVault.GetString(64072);
                    FreeTestForm.gaugerpm2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_rpm2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_rpm2.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(2));
                    // ReportsForm's label and button pairs 2 to 6 take Visible from cvd(2),
                    // matching the injector positions changed above.
                    ReportsForm.label2.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i2.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label3.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i3.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label4.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i4.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label5.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i5.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label6.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i6.Visible = IntConstants.cvd(2) != 0;
                    // Only this branch fills datipompa, using vault strings and IntConstants
                    // values. Other models leave datipompa as it was before the call.
                    datipompa.Manufacturer = StringVault.GetString(64467);
                    datipompa.PumpCode = StringVault.GetString(64475);
                    datipompa.PumpEquipment = StringVault.GetString(64484);
                    datipompa.PressureControl = StringVault.GetString(64498);
                    datipompa.DRV_FileName = StringVault.GetString(64007);
                    datipompa.PumpDirection = StringVault.GetString(64019);
                    // The casts to short keep only the low 16 bits in an unchecked context, so a
                    // value outside the short range would wrap instead of failing.
                    datipompa.WorkingTemperature = (short)IntConstants.cvd(56);
                    datipompa.InnerVolume = (short)IntConstants.cvd(198);
                    datipompa.RegulatorType = StringVault.GetString(64025);
                    // Both regulator current fields receive the same dfi(100) value.
                    datipompa.I_RegulatorCurrentForInjTests = IntConstants.dfi(100);
                    datipompa.MaximumRegulatorCurrent = IntConstants.dfi(100);
                }
                else if (machine == StringVault.GetString(64351))
                {
                    // This repeats the previous model's layout and adds RICHIEDI_VELOCITA,
                    // TERMOREGOLAZIONE, the F1 box, SensorMenuItem, gaugeDial3 with caption 33,
                    // FreeTestForm's second pressure controls and recoloured state indicators. It
                    // omits the datipompa values and the c/p label lines.
                    number_of_channel = IntConstants.cvd(4);
                    RICHIEDI_VELOCITA = IntConstants.cvd(4) != 0;
                    captionLabel48.Text = StringVault.GetString(64351);
                    TERMOREGOLAZIONE = IntConstants.cvd(4) != 0;
                    // The F1 box loads the image from the same vault path (64038) that the F2 box
                    // uses in this branch and the previous one.
                    F1ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64038));
                    F1ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    // SensorMenuItem takes Enabled from cvd(4), unlike most Enabled settings in
                    // this branch, which use cvd(2).
                    SensorMenuItem.Enabled = IntConstants.cvd(4) != 0;
                    gaugeDial1.Enabled = IntConstants.cvd(2) != 0;
                    gaugeDial2.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel31.Visible = IntConstants.cvd(4) != 0;
                    captionLabel31.BringToFront();
                    captionLabel30.Visible = IntConstants.cvd(4) != 0;
                    captionLabel30.BringToFront();
                    // The text is cleared rather than the label hidden, so captionLabel12 keeps
                    // its bounds and visibility.
                    captionLabel12.Text = "";
                    gaugeDial3.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel33.Visible = IntConstants.cvd(4) != 0;
                    captionLabel33.BringToFront();
                    indicatorPicture18.Visible = IntConstants.cvd(2) != 0;
                    indicatorPicture19.Visible = IntConstants.cvd(2) != 0;
                    F2ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64038));
                    F2ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel13.Text = StringVault.GetString(64453);
                    F2_DISABLED = IntConstants.cvd(4) != 0;
                    F3ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64057));
                    F3ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel4.Text = StringVault.GetString(64453);
                    F3_DISABLED = IntConstants.cvd(4) != 0;
                    InjectorTestForm.button_p2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p2.BackgroundImage = null;
                    InjectorTestForm.button_p2.BackColor = Color.Gray;
                    InjectorTestForm.label_inj2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj2.BackColor = Color.Gray;
                    InjectorTestForm.textBox2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox2.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p2.BackgroundImage = null;
                    InjectorTestForm.button_erase_p2.BackColor = Color.Gray;
                    InjectorTestForm.button_p3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p3.BackgroundImage = null;
                    InjectorTestForm.button_p3.BackColor = Color.Gray;
                    InjectorTestForm.label_inj3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj3.BackColor = Color.Gray;
                    InjectorTestForm.textBox3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox3.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p3.BackgroundImage = null;
                    InjectorTestForm.button_erase_p3.BackColor = Color.Gray;
                    InjectorTestForm.button_p4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p4.BackgroundImage = null;
                    InjectorTestForm.button_p4.BackColor = Color.Gray;
                    InjectorTestForm.label_inj4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj4.BackColor = Color.Gray;
                    InjectorTestForm.textBox4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox4.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p4.BackgroundImage = null;
                    InjectorTestForm.button_erase_p4.BackColor = Color.Gray;
                    InjectorTestForm.button_p5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p5.BackgroundImage = null;
                    InjectorTestForm.button_p5.BackColor = Color.Gray;
                    InjectorTestForm.label_inj5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj5.BackColor = Color.Gray;
                    InjectorTestForm.textBox5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox5.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p5.BackgroundImage = null;
                    InjectorTestForm.button_erase_p5.BackColor = Color.Gray;
                    InjectorTestForm.button_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p6.BackgroundImage = null;
                    InjectorTestForm.button_p6.BackColor = Color.Gray;
                    InjectorTestForm.label_inj6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj6.BackColor = Color.Gray;
                    InjectorTestForm.textBox6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox6.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p6.BackgroundImage = null;
                    InjectorTestForm.button_erase_p6.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test2.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test3.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test4.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test5.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test6.BackColor = Color.Gray;
                    InjectorTestForm.button_addall2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall2.BackgroundImage = null;
                    InjectorTestForm.button_addall2.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall2.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall2.BackgroundImage = null;
                    InjectorTestForm.button_removeall2.BackColor = Color.Gray;
                    InjectorTestForm.button_addall3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall3.BackgroundImage = null;
                    InjectorTestForm.button_addall3.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall3.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall3.BackgroundImage = null;
                    InjectorTestForm.button_removeall3.BackColor = Color.Gray;
                    InjectorTestForm.button_addall4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall4.BackgroundImage = null;
                    InjectorTestForm.button_addall4.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall4.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall4.BackgroundImage = null;
                    InjectorTestForm.button_removeall4.BackColor = Color.Gray;
                    InjectorTestForm.button_addall5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall5.BackgroundImage = null;
                    InjectorTestForm.button_addall5.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall5.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall5.BackgroundImage = null;
                    InjectorTestForm.button_removeall5.BackColor = Color.Gray;
                    InjectorTestForm.button_addall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall6.BackgroundImage = null;
                    InjectorTestForm.button_addall6.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall6.BackgroundImage = null;
                    InjectorTestForm.button_removeall6.BackColor = Color.Gray;
                    // The trackbar call, caption 11, F5_DISABLED and the FreeTestForm page removal
                    // follow the same order as in the previous branch.
                    InjectorTestForm.disabilita_trackbars();
                    captionLabel11.Text = StringVault.GetString(64453);
                    F5_DISABLED = IntConstants.cvd(4) != 0;
                    FreeTestForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(2));
                    FreeTestForm.label9.Text = StringVault.GetString(64072);
                    FreeTestForm.gaugerpm2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_rpm2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_rpm2.Visible = IntConstants.cvd(2) != 0;
                    // Only this branch also sets FreeTestForm's second pressure gauge, its set
                    // button and its label, alongside the second speed controls.
                    FreeTestForm.gaugerailbar2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_bar2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_bar2.Visible = IntConstants.cvd(2) != 0;
                    // ReportsForm loses its page at cvd(2), the same index used by the previous
                    // branch.
                    ReportsForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(2));
                    ReportsForm.label2.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i2.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label3.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i3.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label4.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i4.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label5.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i5.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label6.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i6.Visible = IntConstants.cvd(2) != 0;
                    // The first state indicator on each of gaugeDials 7, 8, 9 and 10 is redrawn
                    // with a dark gray fill ending in black. Only its colours change, not its
                    // state.
                    gaugeDial9.StateIndicators[IntConstants.cvd(2)].FillColor = Color.DarkGray;
                    gaugeDial9.StateIndicators[IntConstants.cvd(2)].FillGradientEndColor = Color.Black;
                    gaugeDial8.StateIndicators[IntConstants.cvd(2)].FillColor = Color.DarkGray;
                    gaugeDial8.StateIndicators[IntConstants.cvd(2)].FillGradientEndColor = Color.Black;
                    gaugeDial7.StateIndicators[IntConstants.cvd(2)].FillColor = Color.DarkGray;
                    gaugeDial7.StateIndicators[IntConstants.cvd(2)].FillGradientEndColor = Color.Black;
                    gaugeDial10.StateIndicators[IntConstants.cvd(2)].FillColor = Color.DarkGray;
                    gaugeDial10.StateIndicators[IntConstants.cvd(2)].FillGradientEndColor = Color.Black;
                }
                else if (machine == StringVault.GetString(64359))
                {
                    // This is a subset of the 64342 layout: dials, captions, the F2/F3 boxes,
                    // trackbars, caption 11 and FreeTestForm's second speed controls. The
                    // per-position InjectorTestForm controls and ReportsForm are left unchanged.
                    number_of_channel = IntConstants.cvd(4);
                    RICHIEDI_VELOCITA = IntConstants.cvd(4) != 0;
                    captionLabel48.Text = StringVault.GetString(64359);
                    gaugeDial1.Enabled = IntConstants.cvd(2) != 0;
                    gaugeDial2.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel31.Visible = IntConstants.cvd(4) != 0;
                    captionLabel31.BringToFront();
                    captionLabel30.Visible = IntConstants.cvd(4) != 0;
                    captionLabel30.BringToFront();
                    F2ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64038));
                    F2ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel13.Text = StringVault.GetString(64453);
                    F2_DISABLED = IntConstants.cvd(4) != 0;
                    F3ButtonBox.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64057));
                    F3ButtonBox.Enabled = IntConstants.cvd(2) != 0;
                    captionLabel4.Text = StringVault.GetString(64453);
                    F3_DISABLED = IntConstants.cvd(4) != 0;
                    InjectorTestForm.disabilita_trackbars();
                    captionLabel11.Text = StringVault.GetString(64453);
                    F5_DISABLED = IntConstants.cvd(4) != 0;
                    // A FreeTestForm page is removed at cvd(2), while ReportsForm keeps all its
                    // pages for this model.
                    FreeTestForm.tabControl1.TabPages.RemoveAt(IntConstants.cvd(2));
                    FreeTestForm.label9.Text = StringVault.GetString(64072);
                    FreeTestForm.gaugerpm2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_rpm2.Enabled = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_rpm2.Visible = IntConstants.cvd(2) != 0;
                }
                else if (machine == StringVault.GetString(64367))
                {
                    // These three branches set number_of_channel from cvd(8). This branch and the
                    // next only set the flag and caption, so every other control keeps its prior
                    // state.
                    number_of_channel = IntConstants.cvd(8);
                    RICHIEDI_VELOCITA = IntConstants.cvd(2) != 0;
                    captionLabel48.Text = StringVault.GetString(64078);
                }
                else if (machine == StringVault.GetString(64372))
                {
                    number_of_channel = IntConstants.cvd(8);
                    RICHIEDI_VELOCITA = IntConstants.cvd(2) != 0;
                    captionLabel48.Text = StringVault.GetString(64086);
                }
                else if (machine == StringVault.GetString(64384))
                {
                    // Only position 6 on InjectorTestForm and report pair 6 on ReportsForm are
                    // changed here. Positions 2 to 5 keep their state.
                    number_of_channel = IntConstants.cvd(8);
                    RICHIEDI_VELOCITA = IntConstants.cvd(2) != 0;
                    captionLabel48.Text = StringVault.GetString(64101);

                    InjectorTestForm.button_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p6.BackgroundImage = null;
                    InjectorTestForm.button_p6.BackColor = Color.Gray;
                    InjectorTestForm.label_inj6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj6.BackColor = Color.Gray;
                    InjectorTestForm.textBox6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox6.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p6.BackgroundImage = null;
                    InjectorTestForm.button_erase_p6.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test6.BackColor = Color.Gray;
                    InjectorTestForm.button_addall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall6.BackgroundImage = null;
                    InjectorTestForm.button_addall6.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall6.BackgroundImage = null;
                    InjectorTestForm.button_removeall6.BackColor = Color.Gray;
                    ReportsForm.label6.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i6.Visible = IntConstants.cvd(2) != 0;
                }
                else if (machine == StringVault.GetString(64397))
                {
                    // This branch and the next are identical except for captionLabel48's text.
                    // Each sets channels from cvd(7), sets gaugeDial3 and the two indicators, sets
                    // the position 6 controls, calls the trackbar method, and sets visibility of
                    // both FreeTestForm speed control sets.
                    number_of_channel = IntConstants.cvd(7);
                    RICHIEDI_VELOCITA = IntConstants.cvd(4) != 0;
                    captionLabel48.Text = StringVault.GetString(64115);
                    gaugeDial3.Visible = IntConstants.cvd(2) != 0;
                    indicatorPicture18.Visible = IntConstants.cvd(2) != 0;
                    indicatorPicture19.Visible = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p6.BackgroundImage = null;
                    InjectorTestForm.button_p6.BackColor = Color.Gray;
                    InjectorTestForm.label_inj6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj6.BackColor = Color.Gray;
                    InjectorTestForm.textBox6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox6.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p6.BackgroundImage = null;
                    InjectorTestForm.button_erase_p6.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test6.BackColor = Color.Gray;
                    InjectorTestForm.button_addall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall6.BackgroundImage = null;
                    InjectorTestForm.button_addall6.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall6.BackgroundImage = null;
                    InjectorTestForm.button_removeall6.BackColor = Color.Gray;

                    InjectorTestForm.disabilita_trackbars();
                    // Visible, rather than Enabled, is used here for both FreeTestForm speed
                    // gauges, labels and set buttons, and neither of these two branches removes
                    // any tab page.
                    FreeTestForm.gaugerpm.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.gaugerpm2.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_rpm.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_rpm2.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_rpm.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_rpm2.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label6.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i6.Visible = IntConstants.cvd(2) != 0;
                }
                else if (machine == StringVault.GetString(64402))
                {
                    // Same assignments as the preceding branch; only the vault string shown in
                    // captionLabel48 differs.
                    number_of_channel = IntConstants.cvd(7);
                    RICHIEDI_VELOCITA = IntConstants.cvd(4) != 0;
                    captionLabel48.Text = StringVault.GetString(64123);
                    gaugeDial3.Visible = IntConstants.cvd(2) != 0;
                    indicatorPicture18.Visible = IntConstants.cvd(2) != 0;
                    indicatorPicture19.Visible = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_p6.BackgroundImage = null;
                    InjectorTestForm.button_p6.BackColor = Color.Gray;
                    InjectorTestForm.label_inj6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.label_inj6.BackColor = Color.Gray;
                    InjectorTestForm.textBox6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.textBox6.BackColor = Color.Gray;
                    InjectorTestForm.button_erase_p6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_erase_p6.BackgroundImage = null;
                    InjectorTestForm.button_erase_p6.BackColor = Color.Gray;
                    InjectorTestForm.listBox_test6.BackColor = Color.Gray;
                    InjectorTestForm.button_addall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_addall6.BackgroundImage = null;
                    InjectorTestForm.button_addall6.BackColor = Color.Gray;
                    InjectorTestForm.button_removeall6.Enabled = IntConstants.cvd(2) != 0;
                    InjectorTestForm.button_removeall6.BackgroundImage = null;
                    InjectorTestForm.button_removeall6.BackColor = Color.Gray;

                    InjectorTestForm.disabilita_trackbars();
                    FreeTestForm.gaugerpm.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.gaugerpm2.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_rpm.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.label_rpm2.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_rpm.Visible = IntConstants.cvd(2) != 0;
                    FreeTestForm.button_set_rpm2.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.label6.Visible = IntConstants.cvd(2) != 0;
                    ReportsForm.button_i6.Visible = IntConstants.cvd(2) != 0;
                }
                // Runs after whichever branch matched and also when none did, so an unrecognised
                // model still gets the status light image and the report reset. It is skipped if
                // any earlier step in the try threw.
                StatusLight3.BackgroundImage = Image.FromFile(Application.StartupPath + StringVault.GetString(64134));
                StatusLight3.Enabled = IntConstants.cvd(2) != 0;
                // cancella_report is a PumpTestForm method and runs last in the try. A failure in
                // any branch therefore leaves the report as it was.
                PumpTestForm.cancella_report();

            }
            catch (Exception e1)
            {
                // The message is logged with a vault prefix and the exception is not rethrown.
                // Execution continues, so the pressure gauges below are configured even after a
                // layout failure.
                PrintLogError(StringVault.GetString(64153) + e1.Message);
            }

            // This block is outside the try, so an exception here, such as a missing gauge or
            // scale, reaches the caller unlogged.
            gaugeRAIL.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = MAX_BAR;
            // Unlike the speed gauges, this quotient has no int cast, so its type and rounding
            // follow the types of MAX_BAR and dfi.
            gaugeRAIL.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval = MAX_BAR / IntConstants.dfi(92);
            // The minor step is computed from gaugeDial2's speed Interval set at the top of the
            // method, not from this gauge's own Interval. Changing the speed divisor therefore
            // also changes this dial's minor ticks.
            gaugeRAIL.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].MinorTickMark.Interval = (int)(gaugeDial2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval / IntConstants.dfj(6));
            // The pressure range end follows MAX_BAR, just as the speed range end follows
            // MAX_SPEED.
            gaugeRAIL.CircularGauges[IntConstants.cvd(2)].Ranges[IntConstants.cvd(1)].EndValue = MAX_BAR;

            // Both FreeTestForm pressure gauges use the same dfi(92) divisor as the FreeTestForm
            // speed gauges and a fixed dfj(4) minor tick, independent of gaugeRAIL's settings.
            FreeTestForm.gaugerailbar.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = MAX_BAR;
            FreeTestForm.gaugerailbar.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval = MAX_BAR / IntConstants.dfi(92);
            FreeTestForm.gaugerailbar.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].MinorTickMark.Interval = IntConstants.dfj(4);

            // gaugerailbar2 is rescaled for every model, including the one whose branch set its
            // Enabled state. Scaling and enabling are independent of each other.
            FreeTestForm.gaugerailbar2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Maximum = MAX_BAR;
            FreeTestForm.gaugerailbar2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].Interval = MAX_BAR / IntConstants.dfi(92);
            FreeTestForm.gaugerailbar2.CircularGauges[IntConstants.cvd(2)].Scales[IntConstants.cvd(2)].MinorTickMark.Interval = IntConstants.dfj(4);
        }
    }
}
