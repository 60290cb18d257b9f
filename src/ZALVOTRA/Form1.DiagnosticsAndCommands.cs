/*
 * Refreshes the diagnostics window from the form's current machine state, and fills the command
 * table used to talk to the device. UpdateStatusLabels reads the shared STATO_* strings, the two
 * TENSIONE_HV readings and the allarme flags. It writes them into DiagnosticsForm's labels and
 * then colors each label red or green. AssignCommandNames writes a fixed set of command strings
 * into the fields of comando, most as literals and a few taken from StringVault. Both methods only
 * write to shared objects. UpdateStatusLabels sets WinForms control properties, so it has to run
 * on the thread that owns DiagnosticsForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data;
using System.Text;
using System.Net.Sockets;
using OleDbConnection = System.Data.OleDb.OleDbConnection;
using Microsoft.Win32;
using Connections;

namespace ZALVOTRA
{
	public partial class Form1: Form, Connections.CommunicationMember
	{
		#region Methods
		
		/// <summary>
		/// Rebuilds the diagnostics labels in two passes, texts first and colors second. The color
		/// checks compare the same STATO_* fields the texts were copied from, so each label's text
		/// and color agree as long as those fields don't change during the call.
		/// </summary>
		private void UpdateStatusLabels()
		{
			DiagnosticsForm.label_ev1.Text= STATO_EV1;
			DiagnosticsForm.label_ev2.Text= STATO_EV2;
			DiagnosticsForm.label_ev3.Text= STATO_EV3;
			DiagnosticsForm.label_ev4.Text= STATO_EV4;
			DiagnosticsForm.label_ev5.Text= STATO_EV5;
			DiagnosticsForm.label_ev6.Text= STATO_EV6;
			DiagnosticsForm.label_evd.Text= STATO_EVD;
			DiagnosticsForm.label_evr.Text= STATO_EVR;
			DiagnosticsForm.label_pump.Text= STATO_PUMP;
			DiagnosticsForm.label_fan.Text= STATO_FAN;
			DiagnosticsForm.label_resistance.Text= STATO_RESISTANCE;
			// The vacuum label gets its text here, but none of the color blocks below touch it, so
			// its color stays whatever it was before this call.
			DiagnosticsForm.label_vacuumon.Text= STATO_VACUUM;
			DiagnosticsForm.label_motor.Text= STATO_MOTORE;
			// The voltage is rounded to two decimals before formatting, so a reading of 12.3456
			// reaches ToString as 12.35. The StringVault format entry then decides how that value
			// is written, and both HV labels share that entry.
			DiagnosticsForm.label_hv1.Text = Math.Round(TENSIONE_HV1,2).ToString(StringVault.GetString(39468));
			DiagnosticsForm.label_hv2.Text = Math.Round(TENSIONE_HV2,2).ToString(StringVault.GetString(39468));
			DiagnosticsForm.label_ls2.Text = STATO_LS2;
			
			// Alarm flags are shown inverted: a set flag displays OFF in red, and a cleared flag
			// displays ON in green. Each allarme.U* flag has its own block in this form, so adding
			// a flag means adding one more block with its own label.
			if(allarme.U65){
				DiagnosticsForm.label_u65.Text="OFF";
				DiagnosticsForm.label_u65.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_u65.Text="ON";
				DiagnosticsForm.label_u65.ForeColor=Color.LightGreen;
			}
			
			if(allarme.U69){
				DiagnosticsForm.label_u69.Text="OFF";
				DiagnosticsForm.label_u69.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_u69.Text="ON";
				DiagnosticsForm.label_u69.ForeColor=Color.LightGreen;
			}
			
			if(allarme.U26){
				DiagnosticsForm.label_u26.Text="OFF";
				DiagnosticsForm.label_u26.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_u26.Text="ON";
				DiagnosticsForm.label_u26.ForeColor=Color.LightGreen;
			}

			if(allarme.U20){
				DiagnosticsForm.label_u20.Text="OFF";
				DiagnosticsForm.label_u20.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_u20.Text="ON";
				DiagnosticsForm.label_u20.ForeColor=Color.LightGreen;
			}
			
			if(allarme.U17){
				DiagnosticsForm.label_u17.Text="OFF";
				DiagnosticsForm.label_u17.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_u17.Text="ON";
				DiagnosticsForm.label_u17.ForeColor=Color.LightGreen;
			}
			
			if(allarme.U52){
				DiagnosticsForm.label_u52.Text="OFF";
				DiagnosticsForm.label_u52.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_u52.Text="ON";
				DiagnosticsForm.label_u52.ForeColor=Color.LightGreen;
			}
			
			// External power outputs and the HV driver use the same inverted mapping as the U
			// flags above: true shows OFF.
			if(allarme.USCITE_POTENZA_ESTERNE){
				DiagnosticsForm.label_extoutputs.Text="OFF";
				DiagnosticsForm.label_extoutputs.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_extoutputs.Text="ON";
				DiagnosticsForm.label_extoutputs.ForeColor=Color.LightGreen;
			}
			
			if(allarme.DRIVER_HV){
				DiagnosticsForm.label_driverhv.Text="OFF";
				DiagnosticsForm.label_driverhv.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_driverhv.Text="ON";
				DiagnosticsForm.label_driverhv.ForeColor=Color.LightGreen;
			}
			
			// Output states are colored by exact, case-sensitive string equality against one
			// StringVault entry. Only a matching state turns the label red. Any other value,
			// including an empty or null state, leaves it green. The entry is fetched again for
			// every comparison.
			if(STATO_EV1==StringVault.GetString(39478)){
				DiagnosticsForm.label_ev1.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_ev1.ForeColor=Color.LightGreen;
			}
			if(STATO_EV2==StringVault.GetString(39478)){
				DiagnosticsForm.label_ev2.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_ev2.ForeColor=Color.LightGreen;
			}
			if(STATO_EV3==StringVault.GetString(39478)){
				DiagnosticsForm.label_ev3.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_ev3.ForeColor=Color.LightGreen;
			}
			if(STATO_EV4==StringVault.GetString(39478)){
				DiagnosticsForm.label_ev4.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_ev4.ForeColor=Color.LightGreen;
			}
			if(STATO_EV5==StringVault.GetString(39478)){
				DiagnosticsForm.label_ev5.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_ev5.ForeColor=Color.LightGreen;
			}
			if(STATO_EV6==StringVault.GetString(39478)){
				DiagnosticsForm.label_ev6.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_ev6.ForeColor=Color.LightGreen;
			}
			if(STATO_EVD==StringVault.GetString(39478)){
				DiagnosticsForm.label_evd.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_evd.ForeColor=Color.LightGreen;
			}
			if(STATO_EVR==StringVault.GetString(39478)){
				DiagnosticsForm.label_evr.ForeColor=Color.PaleVioletRed;
			}
			else{DiagnosticsForm.label_evr.ForeColor=Color.LightGreen;
			}
			// The pump follows the same rule; only its color changes here, because its text was
			// set at the top of the method.
			if(STATO_PUMP==StringVault.GetString(39478)){
				DiagnosticsForm.label_pump.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_pump.ForeColor=Color.LightGreen;
			}
			
			// Motor, fan, resistance and LS2 are colored the same way, each against the same vault
			// entry as the valves.
			if(STATO_MOTORE==StringVault.GetString(39478)){
				DiagnosticsForm.label_motor.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_motor.ForeColor=Color.LightGreen;
			}
			if(STATO_FAN==StringVault.GetString(39478)){
				DiagnosticsForm.label_fan.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_fan.ForeColor=Color.LightGreen;
			}
			if(STATO_RESISTANCE==StringVault.GetString(39478)){
				DiagnosticsForm.label_resistance.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_resistance.ForeColor=Color.LightGreen;
			}
			if(STATO_LS2==StringVault.GetString(39478)){
				DiagnosticsForm.label_ls2.ForeColor=Color.PaleVioletRed;
			}
			else{
				DiagnosticsForm.label_ls2.ForeColor=Color.LightGreen;
			}
		}
		
		/// <summary>
		/// Fills comando with one string per named operation. Each line overwrites its field, so
		/// calling this again resets every entry to these values. Most values are literals
		/// beginning with '*'. The StringVault entries are fetched when this method runs.
		/// </summary>
		private void AssignCommandNames()
		{
			// The read requests are two-character strings, much shorter than the write commands
			// that follow.
			comando.READ_VERSIONE="*I";
			comando.READ_IP="*c";
			comando.READ_MAC="*C";
			comando.PRELEVA_TARATURA="*k";
			comando.READ_PORTA_LAN="*d";
			// The KEB left and right stop commands and the ABB stop command carry identical text.
			// Editing one of these entries does not change the others.
			comando.SET_STOP_MOTORE_KEB_RIGHT="*00140770808080808080808080";
			comando.SET_STOP_MOTORE_KEB_LEFT="*00140770808080808080808080";
			comando.SET_START_MOTORE_ABB="*00141FF0FF2980808080FF808080";
			comando.SET_STOP_MOTORE_ABB="*00140770808080808080808080";
			comando.SET_ROTAZIONE_DESTRA_ABB="*00141FF080FF807F8080FF8080";
			comando.SET_ROTAZIONE_SINISTRA_ABB="*00140770808080808080808080";
			comando.SET_START_MOTORE_KEB_RIGHT="*00141FF0FF2980808080FF808080";
			comando.SET_START_MOTORE_KEB_LEFT="*00141FF080FF807F8080FF8080";
			comando.SET_POMPA_ON="*001410008080FF7F8080FF8080";
			comando.SET_OUTPUT_POTENZA="*00140110008080808080808080";
			comando.SET_RESISTENZA_ON="*00140001018080808080808080";
			comando.SET_RESISTENZA_OFF="*00140000818080808080808080";
			// This value comes from StringVault at call time, unlike the literal neighbours around
			// it.
			comando.SET_COMMUTAZIONE_CORRENTI_DRV=StringVault.GetString(39676);
			comando.SET_GUADAGNO_AN1="*00140000038080808080808080";
			comando.SET_GUADAGNO_AN2="*00140000048080808080808080";
			comando.SET_GUADAGNO_AN3="*00140000058080808080808080";
			comando.SET_GUADAGNO_AN5="*00140100018080808080808080";
			comando.SET_USCITE1="*00140100838080808080808080";
			comando.SET_EVR_ON="*00140100848080808080808080";
			comando.SET_EVR_OFF="*00140100858080808080808080";
			comando.SET_EV1_ON="*00140100868080808080808080";
			comando.SET_EV1_OFF="*00140000068080808080808080";
			comando.SET_EV2_ON="*00140000078080808080808080";
			comando.SET_EV2_OFF="*00140000088080808080808080";
			comando.SET_EV3_ON="*00140000098080808080808080";
			comando.SET_EV3_OFF="*001400000A8080808080808080";
			comando.SET_EV4_ON="*001400000B8080808080808080";
			comando.SET_EV4_OFF="*001400000C8080808080808080";
			comando.SET_EV5_ON="*001400000D8080808080808080";
			comando.SET_EV5_OFF="*001400000E8080808080808080";
			// EV6, LS2 and, further down, SET_RELE1 also come from StringVault, while EV1 to EV5
			// use literals.
			comando.SET_EV6_ON=StringVault.GetString(58368);
			comando.SET_EV6_OFF=StringVault.GetString(58379);
			comando.SET_LS2_ON=StringVault.GetString(58386);
			comando.SET_LS2_OFF=StringVault.GetString(58392);
			comando.SET_OFFSET_CELLA1="*001400000F8080808080808080";
			comando.SET_OFFSET_CELLA2="*00140000108080808080808080";
			comando.SET_OFFSET_CELLA3="*00140000118080808080808080";
			comando.SET_OFFSET_INGRESSO_ANALOG="*00140000128080808080808080";
			comando.SET_CORRENTE_DRVP="*00140000138080808080808080";
			comando.SET_CORRENTE_RPO="*00140000148080808080808080";
			comando.SET_TENSIONE_INVERTER="*00140000158080808080808080";
			comando.SET_DISABILITAZIONE_REGOLATORI="*00140000168080808080808080";
			comando.SET_RELE1=StringVault.GetString(58668);
			// SET_ALTE_TENSIONI holds the same text as SET_GUADAGNO_AN1 above. Code that
			// identifies a command by its text alone will see these two as one.
			comando.SET_ALTE_TENSIONI="*00140000038080808080808080";
			comando.SET_IMPOSTA_PRESSIONE="*00140000448080808080808080";
			comando.SET_CONTROLLO_PRESSIONE_ON="*00140000458080808080808080";
			comando.SET_MAC="*00140000598080808080808080";
			comando.SET_IP="*001400005A8080808080808080";
			comando.SET_PORTA_LAN="*001400005B8080808080808080";
			comando.SET_VACUUM_OFF1="*001410008080FF808080FF8080";
			comando.SET_VACUUM_OFF2="*001410008080FF808080FF8080";
			comando.FASATURA_ENCODER="*001410008080FF7F8080FF8080";
			comando.SET_PONTE1="*00140100028080808080808080";
			comando.SET_PONTE2="*00140100258080808080808080";
			comando.SET_SCRIVI_FPGA="*001419C0838080808080808080";
			comando.SET_ATTIVA_PILOTAGGIO="*00140110038080808080808080";
			comando.SET_DISATTIVA_PILOTAGGIO="*00140110048080808080808080";
			comando.KOBOLD_MISURA_POMPA="*001410080000AF8080AF8080";
			comando.SET_INJECTION_RATE="*00141FF080FF198080FF8080";
			// This entry, PRELEVA_TARATURA2, READ_MATRICOLA and the kit commands are shorter than
			// the padded commands around them. Code that expects one fixed length for every
			// command does not hold for these.
			comando.INVIO_TARATURA="*00141009";
			comando.INVIO_TARATURA2="*001410109080808080808080";
			comando.SET_SETPOINT_TEMPERATURA="*001410B080FF258080FF8080";
			// Both vacuum-on entries share one string, as do the two vacuum-off entries earlier.
			comando.SET_VACUUM_ON1="*001410008080FF7E8080FF8080";
			comando.SET_VACUUM_ON2="*001410008080FF7E8080FF8080";
			comando.KOBOLD_MISURA_INIETTORE="*001410060000FF8080FF8080";
			comando.ATTIVA_ARIA="*00140100B38080808080808080";
			comando.DISATTIVA_ARIA="*00140100B48080808080808080";
			comando.SET_START_PUMP_CR="*00141FF0FF2980808080FF808080";
			comando.SET_STOP_PUMP_CR="*00140770808080808080808080";
			comando.SET_CORRENTE_DRVR="*00140700C08080808080808080";
			comando.SET_EVF_ON="*00140100B88080808080808080";
			comando.SET_EVF_OFF="*00140100B98080808080808080";
			comando.TERMOREGOLAZIONE_ON="*0000101080FF25808080FF8080";
			comando.TERMOREGOLAZIONE_OFF="*00140000BA8080808080808080";
			// SET_DEFAULT and the two mode commands below differ in length from the rest of the
			// table.
			comando.SET_DEFAULT="*00143FF080FF807F80FF8080";
			comando.SET_MODALITA_TEC="*0014108080978159860001";
			comando.SET_MODALITA_DENSO="*0014108080978159850000";
			comando.ENABLE_KIT="*0014050001";
			comando.DISABLE_KIT="*0014050000";
			comando.SET_CONTROLLO_PRESSIONE_OFF="*00140000468080808080808080";
			// PRELEVA_TARATURA2 and READ_MATRICOLA are set to the same text. To change what one of
			// them holds, edit its own entry.
			comando.PRELEVA_TARATURA2="*00140810";
			comando.READ_MATRICOLA="*00140810";
			comando.SET_POMPA_OFF="*001410008080FFFF8080FF8080";
			comando.SET_GUADAGNO_AN4="*00140010008080808080808080";
			comando.SET_EVD_ON="*00140002008080808080808080";
			comando.SET_EVD_OFF="*00140000888080808080808080";
			// The remaining entries follow the same pattern of one literal per field, with no
			// StringVault lookups.
			comando.SET_POSIZIONE_E_TIPO_INJ="*00140001008080808080808080";
			comando.SET_CONSENSO_RIPRISTINO="*00141010808080808080808080";
			comando.SET_VENTOLA_ON="*00140770808080808080808080";
			comando.SET_VENTOLA_OFF="*00140000818080808080808080";
			// INVIA_PWM ends the table and carries the same text as SET_SCRIVI_FPGA.
			comando.INVIA_PWM="*001419C0838080808080808080";
		}
		#endregion
	}
}
