/*
 * Reads a key–value settings file from the application's startup folder into the form's fields.
 * Unless reading hit an error or found the impulse port key, it then rewrites that file from the
 * current field values. Each line is split at one separator into a key and a value, and the key
 * picks which field receives the value. Numbers are parsed as int, or as float through
 * BoardDecimalFormat. Fields with no matching line keep the values they held before the call, and
 * those values are what the rewrite stores.
 */
using System;
using System.Windows.Forms;
namespace ZALVOTRA {
public partial class Form1 : Form, Connections.CommunicationMember {
/// <summary>
/// Returns true when the file existed at entry, whether or not its lines parsed; a missing file
/// leads straight to writing a fresh one.
/// </summary>
private System.Boolean LoadSettings() {
System.Boolean fileFound = false;
System.Boolean impulseComFound = false;
// Set by any failed line; once true it suppresses the rewrite, so a partly unreadable file is left
// as it is on disk.
System.Boolean readError = false;
if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + StringTable.cva(59656)) == true) {
fileFound = true;
System.IO.StreamReader reader = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + StringTable.cva(59656));
System.Char separator = (System.Char)ConstantTable.cvd(79);
System.String line = StringTable.cva(59670);
// Each pass reads one line; a null or empty line ends reading, so any lines after the first blank
// line are ignored.
while (line != null) {
// Failures stay inside one line: a line with no separator makes parts[1] throw, and a bad number
// makes Convert throw. In both cases readError is set and the next line is read.
try {
line = reader.ReadLine();
if (line == null || line == "") {
break;
}
// Only the first two pieces are used, so a line of A, separator, B, separator, C yields key A and
// value B, and C is dropped.
System.String[] parts = line.Split(new System.Char[] { separator });
parts[0] = parts[0].Trim();
parts[1] = parts[1].Trim();
// This substitution runs on every value before any key is tested.
parts[1] = parts[1].Replace(StringTable.cva(59674), StringTable.cva(59676));
System.String key = parts[0];
// Keys are matched exactly after trimming, so case matters; unknown keys change nothing, and a
// repeated key overwrites the earlier one.
if (key == StringTable.cva(59678)) {
MACHINE = parts[1];
// Matching this machine string shows a message box and calls SaveCountersAndExit with two nulls.
if (MACHINE.ToUpper() == StringTable.cva(59540)) {
System.Windows.Forms.MessageBox.Show(StringTable.cva(59549), StringTable.cva(59614));
SaveCountersAndExit(null, null);
}
if (MACHINE.ToUpper() == StringTable.cva(59622)) {
// MAX_BAR has no key of its own; it is set only here from the machine name, otherwise keeps its
// prior value, and is written back below.
MAX_BAR = ConstantTable.cvd(608);
}
} else if (key == StringTable.cva(59686)) {
SERIAL = parts[1];
} else if (key == StringTable.cva(59695)) {
IP_Address = parts[1];
} else if (key == StringTable.cva(59696)) {
PortNumber = parts[1];
} else if (key == StringTable.cva(59703)) {
MAC_Address = parts[1];
} else if (key == StringTable.cva(59707)) {
// The absent mode only sets its flag and clears no other, while the encoder and proximity modes
// clear each other; an unmatched value changes nothing.
System.String densoMode = parts[1];
if (densoMode == StringTable.cva(59634)) {
DENSO_EXT_ABSENT = true;
}
if (densoMode == StringTable.cva(59643)) {
DENSO_EXT_ENCODER = true;
DENSO_EXT_PROXIMITY = false;
}
if (densoMode == StringTable.cva(60163)) {
DENSO_EXT_PROXIMITY = true;
DENSO_EXT_ENCODER = false;
}
} else if (key == StringTable.cva(59717)) {
INVERTER_UTILIZZATO = parts[1];
} else if (key == StringTable.cva(59724)) {
// Integers parse with the current culture, while floats use BoardDecimalFormat, the same format
// used to write them back, so float values round-trip.
KF_INJ = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59733)) {
KF_PUMP = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59741)) {
LINGUA = parts[1];
} else if (key == StringTable.cva(59748)) {
KSPEED = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59757)) {
ZRDS = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59760)) {
KRDS = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59767)) {
ZTEMP = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59773)) {
KTEMP = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59779)) {
ZT2 = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59783)) {
KT2 = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59787)) {
ZT3 = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59791)) {
KT3 = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59795)) {
DEFAULT_GRADI = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59802)) {
MIN_TEMP_TEST = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59816)) {
datipompa.I_RegulatorCurrentForInjTests = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59826)) {
// Unlike the other boolean keys, this one also updates the menu check mark, so the menu matches
// the loaded value.
if (parts[1].ToUpper() == StringTable.cva(60173)) {
CODITEC_SENSOR = true;
SensorMenuItem.Checked = true;
} else {
CODITEC_SENSOR = false;
SensorMenuItem.Checked = false;
}
} else if (key == StringTable.cva(59843)) {
// Boolean keys are true only when the uppercased value equals their table string; anything else
// gives false. Different keys compare against different table strings.
SENSORE_PRESSIONE_POMPA_INTERNA = parts[1].ToUpper() == StringTable.cva(60173);
} else if (key == StringTable.cva(59873)) {
KP_TP = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59879)) {
ZP_TP = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59885)) {
SENSORE_PRESSIONE_POMPA_INPUT = parts[1].ToUpper() == StringTable.cva(60173);
} else if (key == StringTable.cva(59398)) {
KP_IP = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59404)) {
IP_IP = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59410)) {
SOGLIA_RAFFREDDAMENTO_LO = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59423)) {
SOGLIA_RAFFREDDAMENTO_HI = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59432)) {
COOLING_PRESSURE = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59451)) {
COOLING_PULSETIME = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59469)) {
KDivisor = Convert.ToSingle(parts[1], BoardDecimalFormat);
} else if (key == StringTable.cva(59472)) {
MAX_SPEED = Convert.ToInt32(parts[1]);
} else if (key == StringTable.cva(59482)) {
PUMP_BACKFLOW = parts[1].ToUpper() == StringTable.cva(60173);
} else if (key == StringTable.cva(59496)) {
DELTAT_CLASSICO = parts[1].ToUpper() == StringTable.cva(60181);
} else if (key == StringTable.cva(59505)) {
bench_evolution = parts[1].ToUpper() == StringTable.cva(60189);
} else if (key == StringTable.cva(59506)) {
impulsatore = parts[1].ToUpper() == StringTable.cva(60189);
} else if (key == StringTable.cva(59521)) {
com_impulsatore = parts[1];
// Finding this key is what stops the file from being rewritten below.
impulseComFound = true;
} else if (key == StringTable.cva(59530)) {
// Convert.ToByte throws outside 0 to 255, which counts as a read error.
PiezoBoardChannel = Convert.ToByte(parts[1]);
}
} catch (System.Exception) {
readError = true;
}
}
reader.Close();
}
// The rewrite is skipped when the impulse port key was present or any line failed. The impulse
// settings and PiezoBoardChannel are never written, so skipping keeps a file that holds them
// intact.
if (impulseComFound || readError) {
return fileFound;
}
// StreamWriter on an existing path truncates it, so everything below replaces the whole file, in
// this fixed order.
System.IO.StreamWriter writer = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + StringTable.cva(59656));
writer.WriteLine(StringTable.cva(60274) + MACHINE);
// The serial is stored uppercased, so a lowercase serial read from the file is normalised on the
// next rewrite.
writer.WriteLine(StringTable.cva(60409) + SERIAL.ToUpper());
writer.WriteLine(StringTable.cva(60206) + LINGUA);
writer.WriteLine(StringTable.cva(59907) + IP_Address);
writer.WriteLine(StringTable.cva(60383) + PortNumber);
writer.WriteLine(StringTable.cva(60374) + MAC_Address);
// This line carries no field value; the table string is written as is.
writer.WriteLine(StringTable.cva(60337));
writer.WriteLine(StringTable.cva(60362) + INVERTER_UTILIZZATO);
writer.WriteLine(StringTable.cva(60391) + KF_INJ.ToString());
writer.WriteLine(StringTable.cva(60197) + KF_PUMP.ToString());
writer.WriteLine(StringTable.cva(60287) + KSPEED.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(60401) + ZRDS.ToString());
writer.WriteLine(StringTable.cva(60297) + KRDS.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(60312) + ZTEMP.ToString());
writer.WriteLine(StringTable.cva(60305) + KTEMP.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(60257) + ZT2.ToString());
writer.WriteLine(StringTable.cva(60328) + KT2.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(60323) + ZT3.ToString());
writer.WriteLine(StringTable.cva(60237) + KT3.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(60262) + DEFAULT_GRADI.ToString());
writer.WriteLine(StringTable.cva(60218) + MIN_TEMP_TEST.ToString());
writer.WriteLine(StringTable.cva(60242) + datipompa.I_RegulatorCurrentForInjTests.ToString(BoardDecimalFormat));
// The sensor line is emitted only for one machine string; on other machines it is omitted, so on
// the next load CODITEC_SENSOR keeps its prior value.
if (MACHINE.ToUpper() == StringTable.cva(60354)) {
if (CODITEC_SENSOR) {
writer.WriteLine(StringTable.cva(59913));
} else {
writer.WriteLine(StringTable.cva(59936));
}
}
// Booleans are written as one of two whole fixed lines rather than as a prefix plus a value.
if (SENSORE_PRESSIONE_POMPA_INTERNA) {
writer.WriteLine(StringTable.cva(59960));
} else {
writer.WriteLine(StringTable.cva(60000));
}
writer.WriteLine(StringTable.cva(60041) + KP_TP.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(60048) + ZP_TP.ToString());
if (SENSORE_PRESSIONE_POMPA_INPUT) {
writer.WriteLine(StringTable.cva(60059));
} else {
writer.WriteLine(StringTable.cva(60094));
}
writer.WriteLine(StringTable.cva(60130) + KP_IP.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(62756) + IP_IP.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(62742) + SOGLIA_RAFFREDDAMENTO_LO.ToString());
writer.WriteLine(StringTable.cva(60149) + SOGLIA_RAFFREDDAMENTO_HI.ToString());
writer.WriteLine(StringTable.cva(62776) + COOLING_PRESSURE.ToString());
writer.WriteLine(StringTable.cva(62723) + COOLING_PULSETIME.ToString());
writer.WriteLine(StringTable.cva(60141) + KDivisor.ToString(BoardDecimalFormat));
writer.WriteLine(StringTable.cva(62796) + MAX_SPEED.ToString());
// Written even though no read branch parses it back.
writer.WriteLine(StringTable.cva(62767) + MAX_BAR.ToString());
if (DELTAT_CLASSICO) {
writer.WriteLine(StringTable.cva(62811));
} else {
writer.WriteLine(StringTable.cva(62826));
}
if (PUMP_BACKFLOW) {
writer.WriteLine(StringTable.cva(62841));
} else {
writer.WriteLine(StringTable.cva(62865));
}
if (bench_evolution) {
writer.WriteLine(StringTable.cva(62886));
} else {
writer.WriteLine(StringTable.cva(62901));
}
// Two fixed lines end the file.
writer.WriteLine(StringTable.cva(62915));
writer.WriteLine(StringTable.cva(62939));
writer.Close();
// Returns false after creating a fresh file when none existed.
return fileFound;
}
}
}
