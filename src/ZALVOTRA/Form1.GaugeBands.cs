/*
 * Colors two sets of ten band gauges, one set driven by a speed setting and one by a pressure
 * value. Each band lights when the driving value exceeds that band's own threshold from
 * ConstantTable. Each method first picks a fill color and a gradient end color for every band,
 * starting from gray to black. It then writes them to the state indicator at index
 * ConstantTable.cvd(2) of the matching gauge, but only when the fill shown differs. Neither method
 * returns anything; both work only through the form's gauge controls and static fields.
 */
using System.Drawing;

namespace ZALVOTRA
{
    public partial class Form1
    {
        /// <summary>
        /// Reads the static Form1.VELOCITA_SETTATA rather than taking a parameter, so the bands
        /// follow whatever value was last stored there. Band 10 is compared against
        /// ConstantTable.cvd(2), band 9 against cvd(560), band 8 against cvd(318), and bands 7 down
        /// to 1 against cvd(934) through cvd(940) in turn.
        /// </summary>
        private void UpdateSpeedBandColors()
        {
            // Every band starts as gray to black on each call, so a band lit on an earlier call
            // goes back to gray once the value no longer exceeds its threshold; nothing is carried
            // over between calls.
            Color fill10 = Color.Gray;
            Color end10 = Color.Black;
            Color fill9 = Color.Gray;
            Color end9 = Color.Black;
            Color fill8 = Color.Gray;
            Color end8 = Color.Black;
            Color fill7 = Color.Gray;
            Color end7 = Color.Black;
            Color fill6 = Color.Gray;
            Color end6 = Color.Black;
            Color fill5 = Color.Gray;
            Color end5 = Color.Black;
            Color fill4 = Color.Gray;
            Color end4 = Color.Black;
            Color fill3 = Color.Gray;
            Color end3 = Color.Black;
            Color fill2 = Color.Gray;
            Color end2 = Color.Black;
            Color fill1 = Color.Gray;
            Color end1 = Color.Black;

            // Each test is a separate if, not an else-if chain, so every band is decided only by
            // its own threshold and anywhere from none to all ten bands can light at once. The
            // comparison is strict: a value exactly equal to a threshold leaves that band gray.
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(2))
            {
                fill10 = Color.LawnGreen;
                end10 = Color.DarkGreen;
            }
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(560))
            {
                fill9 = Color.LawnGreen;
                end9 = Color.DarkGreen;
            }
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(318))
            {
                fill8 = Color.LawnGreen;
                end8 = Color.DarkGreen;
            }
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(934))
            {
                fill7 = Color.LawnGreen;
                end7 = Color.DarkGreen;
            }
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(935))
            {
                fill6 = Color.LawnGreen;
                end6 = Color.DarkGreen;
            }
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(936))
            {
                fill5 = Color.LawnGreen;
                end5 = Color.DarkGreen;
            }
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(937))
            {
                fill4 = Color.LawnGreen;
                end4 = Color.DarkGreen;
            }
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(938))
            {
                fill3 = Color.LawnGreen;
                end3 = Color.DarkGreen;
            }
            // Bands 2 and 1 use warning colors instead of green. For instance, a value above
            // cvd(939) but not above cvd(940) turns band 2 orange while band 1 stays gray.
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(939))
            {
                fill2 = Color.Orange;
                end2 = Color.DarkOrange;
            }
            // Band 1 alone turns red, and only when the value is above cvd(940); its test is
            // independent of band 2's, so the outcome follows only from comparing these two
            // thresholds.
            if (Form1.VELOCITA_SETTATA > ConstantTable.cvd(940))
            {
                fill1 = Color.Red;
                end1 = Color.DarkRed;
            }

            // Only FillColor is compared before writing, relying on the code above always pairing
            // each fill with one fixed end color. Skipping bands whose fill already matches means
            // repeated calls with an unchanged value reassign nothing.
            if (this.SpeedBandGauge10.StateIndicators[ConstantTable.cvd(2)].FillColor != fill10)
            {
                this.SpeedBandGauge10.StateIndicators[ConstantTable.cvd(2)].FillColor = fill10;
                this.SpeedBandGauge10.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end10;
            }
            if (this.SpeedBandGauge9.StateIndicators[ConstantTable.cvd(2)].FillColor != fill9)
            {
                this.SpeedBandGauge9.StateIndicators[ConstantTable.cvd(2)].FillColor = fill9;
                this.SpeedBandGauge9.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end9;
            }
            if (this.SpeedBandGauge8.StateIndicators[ConstantTable.cvd(2)].FillColor != fill8)
            {
                this.SpeedBandGauge8.StateIndicators[ConstantTable.cvd(2)].FillColor = fill8;
                this.SpeedBandGauge8.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end8;
            }
            if (this.SpeedBandGauge7.StateIndicators[ConstantTable.cvd(2)].FillColor != fill7)
            {
                this.SpeedBandGauge7.StateIndicators[ConstantTable.cvd(2)].FillColor = fill7;
                this.SpeedBandGauge7.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end7;
            }
            if (this.SpeedBandGauge6.StateIndicators[ConstantTable.cvd(2)].FillColor != fill6)
            {
                this.SpeedBandGauge6.StateIndicators[ConstantTable.cvd(2)].FillColor = fill6;
                this.SpeedBandGauge6.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end6;
            }
            if (this.SpeedBandGauge5.StateIndicators[ConstantTable.cvd(2)].FillColor != fill5)
            {
                this.SpeedBandGauge5.StateIndicators[ConstantTable.cvd(2)].FillColor = fill5;
                this.SpeedBandGauge5.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end5;
            }
            if (this.SpeedBandGauge4.StateIndicators[ConstantTable.cvd(2)].FillColor != fill4)
            {
                this.SpeedBandGauge4.StateIndicators[ConstantTable.cvd(2)].FillColor = fill4;
                this.SpeedBandGauge4.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end4;
            }
            if (this.SpeedBandGauge3.StateIndicators[ConstantTable.cvd(2)].FillColor != fill3)
            {
                this.SpeedBandGauge3.StateIndicators[ConstantTable.cvd(2)].FillColor = fill3;
                this.SpeedBandGauge3.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end3;
            }
            if (this.SpeedBandGauge2.StateIndicators[ConstantTable.cvd(2)].FillColor != fill2)
            {
                this.SpeedBandGauge2.StateIndicators[ConstantTable.cvd(2)].FillColor = fill2;
                this.SpeedBandGauge2.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end2;
            }
            if (this.SpeedBandGauge1.StateIndicators[ConstantTable.cvd(2)].FillColor != fill1)
            {
                this.SpeedBandGauge1.StateIndicators[ConstantTable.cvd(2)].FillColor = fill1;
                this.SpeedBandGauge1.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end1;
            }
        }

        /// <summary>
        /// Takes the value as a double and reads its thresholds from ConstantTable.dfj rather than
        /// cvd, with its own order of indices. Band 10 uses dfj(52), band 9 dfj(32), band 8
        /// dfj(45), and so on down to band 1 with dfj(42).
        /// </summary>
        private void UpdatePressureBandColors(double value)
        {
            // When SIMULATORE is set, the caller's argument is discarded and replaced by
            // PRESSIONE_SETTATA converted to double. In that mode the bands show the stored
            // setting rather than the value passed in.
            if (Form1.SIMULATORE)
                value = (double)Form1.PRESSIONE_SETTATA;

            // As in the speed method, each call rebuilds all ten colors from gray to black, so the
            // result depends only on the current value.
            Color fill10 = Color.Gray;
            Color end10 = Color.Black;
            Color fill9 = Color.Gray;
            Color end9 = Color.Black;
            Color fill8 = Color.Gray;
            Color end8 = Color.Black;
            Color fill7 = Color.Gray;
            Color end7 = Color.Black;
            Color fill6 = Color.Gray;
            Color end6 = Color.Black;
            Color fill5 = Color.Gray;
            Color end5 = Color.Black;
            Color fill4 = Color.Gray;
            Color end4 = Color.Black;
            Color fill3 = Color.Gray;
            Color end3 = Color.Black;
            Color fill2 = Color.Gray;
            Color end2 = Color.Black;
            Color fill1 = Color.Gray;
            Color end1 = Color.Black;

            // Each band is tested independently with a strict greater-than. For example, a value
            // above dfj(52), dfj(32) and dfj(45) but no other threshold lights bands 10, 9 and 8
            // green and leaves the other seven gray.
            if (value > ConstantTable.dfj(52))
            {
                fill10 = Color.LawnGreen;
                end10 = Color.DarkGreen;
            }
            if (value > ConstantTable.dfj(32))
            {
                fill9 = Color.LawnGreen;
                end9 = Color.DarkGreen;
            }
            if (value > ConstantTable.dfj(45))
            {
                fill8 = Color.LawnGreen;
                end8 = Color.DarkGreen;
            }
            if (value > ConstantTable.dfj(53))
            {
                fill7 = Color.LawnGreen;
                end7 = Color.DarkGreen;
            }
            if (value > ConstantTable.dfj(54))
            {
                fill6 = Color.LawnGreen;
                end6 = Color.DarkGreen;
            }
            if (value > ConstantTable.dfj(22))
            {
                fill5 = Color.LawnGreen;
                end5 = Color.DarkGreen;
            }
            if (value > ConstantTable.dfj(55))
            {
                fill4 = Color.LawnGreen;
                end4 = Color.DarkGreen;
            }
            if (value > ConstantTable.dfj(56))
            {
                fill3 = Color.LawnGreen;
                end3 = Color.DarkGreen;
            }
            // Band 2 turns orange above dfj(57) and band 1 red above dfj(42); bands 10 to 3 use
            // green when lit.
            if (value > ConstantTable.dfj(57))
            {
                fill2 = Color.Orange;
                end2 = Color.DarkOrange;
            }
            if (value > ConstantTable.dfj(42))
            {
                fill1 = Color.Red;
                end1 = Color.DarkRed;
            }

            // The same index, ConstantTable.cvd(2), selects the indicator on every pressure gauge,
            // as it does on the speed gauges. Only FillColor is checked before both colors are
            // written together.
            if (this.PressureBandGauge10.StateIndicators[ConstantTable.cvd(2)].FillColor != fill10)
            {
                this.PressureBandGauge10.StateIndicators[ConstantTable.cvd(2)].FillColor = fill10;
                this.PressureBandGauge10.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end10;
            }
            if (this.PressureBandGauge9.StateIndicators[ConstantTable.cvd(2)].FillColor != fill9)
            {
                this.PressureBandGauge9.StateIndicators[ConstantTable.cvd(2)].FillColor = fill9;
                this.PressureBandGauge9.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end9;
            }
            if (this.PressureBandGauge8.StateIndicators[ConstantTable.cvd(2)].FillColor != fill8)
            {
                this.PressureBandGauge8.StateIndicators[ConstantTable.cvd(2)].FillColor = fill8;
                this.PressureBandGauge8.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end8;
            }
            if (this.PressureBandGauge7.StateIndicators[ConstantTable.cvd(2)].FillColor != fill7)
            {
                this.PressureBandGauge7.StateIndicators[ConstantTable.cvd(2)].FillColor = fill7;
                this.PressureBandGauge7.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end7;
            }
            if (this.PressureBandGauge6.StateIndicators[ConstantTable.cvd(2)].FillColor != fill6)
            {
                this.PressureBandGauge6.StateIndicators[ConstantTable.cvd(2)].FillColor = fill6;
                this.PressureBandGauge6.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end6;
            }
            if (this.PressureBandGauge5.StateIndicators[ConstantTable.cvd(2)].FillColor != fill5)
            {
                this.PressureBandGauge5.StateIndicators[ConstantTable.cvd(2)].FillColor = fill5;
                this.PressureBandGauge5.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end5;
            }
            if (this.PressureBandGauge4.StateIndicators[ConstantTable.cvd(2)].FillColor != fill4)
            {
                this.PressureBandGauge4.StateIndicators[ConstantTable.cvd(2)].FillColor = fill4;
                this.PressureBandGauge4.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end4;
            }
            if (this.PressureBandGauge3.StateIndicators[ConstantTable.cvd(2)].FillColor != fill3)
            {
                this.PressureBandGauge3.StateIndicators[ConstantTable.cvd(2)].FillColor = fill3;
                this.PressureBandGauge3.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end3;
            }
            if (this.PressureBandGauge2.StateIndicators[ConstantTable.cvd(2)].FillColor != fill2)
            {
                this.PressureBandGauge2.StateIndicators[ConstantTable.cvd(2)].FillColor = fill2;
                this.PressureBandGauge2.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end2;
            }
            // Band 1 is the last write. Gauges whose fill already matched the computed color are
            // not touched at all.
            if (this.PressureBandGauge1.StateIndicators[ConstantTable.cvd(2)].FillColor != fill1)
            {
                this.PressureBandGauge1.StateIndicators[ConstantTable.cvd(2)].FillColor = fill1;
                this.PressureBandGauge1.StateIndicators[ConstantTable.cvd(2)].FillGradientEndColor = end1;
            }
        }
    }
}
