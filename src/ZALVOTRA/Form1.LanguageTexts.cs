/*
 * Relabels this form's menus and caption labels, plus controls held by PumpTestForm,
 * InjectorTestForm, FreeTestForm, ReportsForm, fip and formlimit, in the language named by the
 * code in LINGUA. Afterwards it shows some pressure captions according to two flags. One method
 * does all the work: it picks one of nine language cases by exact string match and overwrites each
 * control's Text with a literal or with a string fetched from StringVault by integer key. IT, EN,
 * BR and US hold mostly literal text, while FR, CN, RS, SL and GR take every string from
 * StringVault, and several keys are shared between cases. Every object reached here must exist
 * before the call, and anything a case does not assign keeps the text it already had.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Db4objects.Db4o;
using System.Runtime.InteropServices;
using System.Management;
using Microsoft.Win32;
using log4net;
using Connections;

namespace ZALVOTRA
{
	public partial class Form1 : Form, CommunicationMember
	{
	
		/// <summary>
		/// Call this after the main form and every other object it touches have been built, and
		/// again whenever LINGUA changes. Each call overwrites only the properties named in the
		/// chosen case and then, separately, may reveal sensor captions. Nothing is reset first.
		/// Switching from IT to EN at runtime, for example, leaves captionLabel11 showing the IT
		/// text, because the EN case never assigns it. A later language therefore only fully
		/// replaces an earlier one where both cases assign the same controls.
		/// </summary>
		void ApplyLanguageTexts()
		{
			// A null LINGUA does not throw here. A C# switch on a null string matches none of
			// these string cases, so no text changes and only the two sensor checks at the end
			// run.
			string swcod = LINGUA;
			// Matching is ordinal and case-sensitive, and there is no default branch. A value such
			// as "it", "En" or an empty string selects nothing. The controls then keep their
			// designer text or the text from an earlier call, and the method goes straight on to
			// the sensor checks.
			switch (swcod)
			{
				// The IT case writes Italian literals for every control except captionLabel11,
				// which is the only IT text taken from StringVault. SL uses that same key for
				// captionLabel11, so changing the stored text for that key changes both languages
				// at once.
				case "IT":

                    
					// In IT, EN, BR and US, Menu_Login and menuItemExtra1 get identical text. FR,
					// RS, SL and GR give these two menu items different keys, while CN uses one
					// key for both. Adding a language case means deciding this pairing again.
					Menu_Login.Text = "Accesso Utente";                    
                    Menu_Opzioni.Text = "Opzioni";
                    Menu_Settaggi.Text = "Dati Sistema";
                    menuItemExtra1.Text = "Accesso Utente";
                    menuItemExtra2.Text = "Informazioni";                   
                    menuItemExtra3.Text = "Numero di serie";
                    SimulatorMenuItem.Text = "Lunghezza KIT HP";
                    menuItemFile.Text = "Tipo Kit";                   
                    menuItemTools.Text = "Ultima Verifica Software";
                    loginMenuItem.Text = "Ultima Calibrazione centralina";
                    menuItemExtra9.Text = "Stato Licenza";
                    // IT, EN and US all give menuItemExtra7 the same literal, so switching among
                    // those three codes leaves this menu caption unchanged.
                    menuItemExtra7.Text = "Updates";
                    captionLabel14.Text = "Riavvia";
                    captionLabel13.Text = "Stampa Storico";
                    captionLabel4.Text = "Numero copie";
                    captionLabel3.Text = "Stampa PDF";                                       
                    // This is the only StringVault call in the IT case. If it throws, the menu
                    // items and the captions above keep their new Italian text. Everything after
                    // it, including the other forms and the sensor checks, stays as it was,
                    // because the exception leaves the method.
                    captionLabel11.Text = StringVault.GetString(51104);
                    captionLabel2.Text = "Quante copie di protocollo richiedere?";
                    captionLabel10.Text = "Salva e prosegui";
                    captionLabel1.Text = "Chiudere il test in corso?";
                    // From here the case writes into controls held by PumpTestForm, and later by
                    // the other forms. Each of those objects and its controls must already exist.
                    // An assignment through a null reference throws and skips every remaining
                    // assignment of the case as well as the sensor checks at the end.
                    PumpTestForm.tabPage1.Text = "Selezione pressione";
                    PumpTestForm.tabPage2.Text = "Attesa collegamento";
                    PumpTestForm.button1.Text = "Annulla";
                    PumpTestForm.label1.Text = "Numero copie";
                    // In every literal case, label4 and label22 of PumpTestForm carry the pressure
                    // unit psi as plain text. A change of unit would therefore need these literals
                    // edited in IT, EN, BR and US, and the matching keys in the vault cases.
                    PumpTestForm.label4.Text = "Pressione richiesta (psi)";
                    PumpTestForm.label6.Text = "Numero serie richiesto dal cliente (opzionale)";
                    PumpTestForm.label3.Text = "Nome operatore (opzionale)";
                    PumpTestForm.button_last.Text = "Fine test";
                    PumpTestForm.label22.Text = "psi";
                    PumpTestForm.label15.Text = "Ritorna a test";
                    // InjectorTestForm has three tab pages relabelled here. Their order on the
                    // form is set elsewhere, so this only changes captions and never selects or
                    // reorders a page.
                    InjectorTestForm.tabPage1.Text = "Configurazione";
                    InjectorTestForm.tabPage2.Text = "Risultato test";
                    InjectorTestForm.tabPage3.Text = "Pulizia iniettori";
                    // label2 and the six labels label15, label16, label17, label23, label25 and
                    // label26 get one shared text. Every case keeps them identical: all seven
                    // share one literal in the literal cases and one key in the vault cases, so
                    // they always read the same after any call.
                    InjectorTestForm.label2.Text = "Iniettori testabili";
                    InjectorTestForm.label52.Text = "Durata test (sec.)";
                    InjectorTestForm.label50.Text = "Durata test pulizia (sec.)";
                    InjectorTestForm.label3.Text = "Finestra inizio lettura";
                    InjectorTestForm.label49.Text = "Finestra fine lettura";
                    InjectorTestForm.label5.Text = "Pressione di test (SET POINT)";
                    InjectorTestForm.label18.Text = "Tolleranza SET POINT (+/-)";
                    InjectorTestForm.label21.Text = "Setpoint pulizia (psi)";
                    InjectorTestForm.label15.Text = "Iniettori testabili";
                    InjectorTestForm.label16.Text = "Iniettori testabili";
                    InjectorTestForm.label17.Text = "Iniettori testabili";
                    InjectorTestForm.label23.Text = "Iniettori testabili";
                    InjectorTestForm.label25.Text = "Iniettori testabili";
                    InjectorTestForm.label26.Text = "Iniettori testabili";
                    // button_addall1 to button_addall6 get the identical caption. A seventh such
                    // button on InjectorTestForm would need its own line added in all nine cases,
                    // or it would keep its designer text in every language.
                    InjectorTestForm.button_addall1.Text = "Aggiungi tutti iniettori";
                    InjectorTestForm.button_addall2.Text = "Aggiungi tutti iniettori";
                    InjectorTestForm.button_addall3.Text = "Aggiungi tutti iniettori";
                    InjectorTestForm.button_addall4.Text = "Aggiungi tutti iniettori";
                    InjectorTestForm.button_addall5.Text = "Aggiungi tutti iniettori";
                    InjectorTestForm.button_addall6.Text = "Aggiungi tutti iniettori";
                    // button_removeall1 to button_removeall6 follow the same rule as the add-all
                    // buttons: one shared caption per case, one key in the vault cases.
                    InjectorTestForm.button_removeall1.Text = "Rimuovi tutti iniettori";
                    InjectorTestForm.button_removeall2.Text = "Rimuovi tutti iniettori";
                    InjectorTestForm.button_removeall3.Text = "Rimuovi tutti iniettori";
                    InjectorTestForm.button_removeall4.Text = "Rimuovi tutti iniettori";
                    InjectorTestForm.button_removeall5.Text = "Rimuovi tutti iniettori";
                    InjectorTestForm.button_removeall6.Text = "Rimuovi tutti iniettori";
                    // label7 holds a whole instruction sentence rather than a short caption, so it
                    // is the text most sensitive to the label's size. A longer translation has
                    // only the room the control gives it.
                    InjectorTestForm.label7.Text = "Selezionare il numero iniettori per Group# di test e tempi di iniezione. Per params. relativi a Group#, procedere con le istruzioni";
                    // label22 and label24 on InjectorTestForm also get the unit psi. In the
                    // literal cases all three unit labels across both forms read the same.
                    InjectorTestForm.label22.Text = "psi";
                    InjectorTestForm.label8.Text = "Tolleranza test pulizia (+/-)";
                    InjectorTestForm.label13.Text = "Controllo pressione pompa:";
                    InjectorTestForm.label24.Text = "psi";
                    InjectorTestForm.button_START_TEST.Text = "Inizio test";
                    InjectorTestForm.button_last.Text = "Fine test";
                    // FreeTestForm's three tab pages are renamed. As with the other forms, only
                    // the Text of each page changes, so the page that is showing stays selected.
                    FreeTestForm.tabPage1.Text = "Configurazione";
                    FreeTestForm.tabPage2.Text = "Controllo interno";
                    FreeTestForm.tabPage3.Text = "Prova ricircolo";
                    // label2 and label9 on FreeTestForm show the same text in IT, EN, FR, BR, US,
                    // CN, RS and GR. SL is the only case that gives these two labels separate
                    // keys.
                    FreeTestForm.label2.Text = "Durata test (sec.)";
                    FreeTestForm.label9.Text = "Durata test (sec.)";
                    FreeTestForm.label12.Text = "Attendere inizio ricircolo...";
                    // Only the radio button's caption changes. Setting Text on a RadioButton does
                    // not alter its Checked state, so relabelling during a test keeps the
                    // operator's choice.
                    FreeTestForm.radio_ricircolo.Text = "Ricircolo";
                    // ReportsForm has just two tab pages renamed here: tabPage_inj and
                    // tabPage_pompa. Any other page on that form keeps its designer caption in
                    // every language.
                    ReportsForm.tabPage_inj.Text = "Configurazione";
                    ReportsForm.tabPage_pompa.Text = "Controllo pompa";
                    // IT, EN and US give fip's two labels the same English literals. CN and RS
                    // share keys for them, so those two languages also show identical text for
                    // fip.
                    fip.label1.Text = "Software Release";
                    fip.label2.Text = "File Version";
                    // formlimit.labela is the only control of formlimit touched. FR, CN, RS, SL
                    // and GR all use one key for it, so every vault case shows the same stored
                    // text here.
                    formlimit.labela.Text = "Modifica set-point";
                        // Unlike the rest, ticket_exp_warn is a string field of this form, not a
                        // control, so nothing on screen changes at this point. Whatever reads the
                        // field later gets the text from the most recent call. IT, EN and US all
                        // store the same literal.
                        ticket_exp_warn = "Attenzione! Stai per uscire senza registrare";
						break;
				// EN and US assign matching literals to every control they both set. The only
				// difference is that US also sets captionLabel11, which EN leaves untouched.
				case "EN":

                    // Within a case the order of assignments does not matter, because each line
                    // writes a different property and no line reads another. Lines can be
                    // regrouped freely as long as none is dropped.
                    Menu_Login.Text = "User Login";
                    Menu_Opzioni.Text = "Options";
                    Menu_Settaggi.Text = "Setup";
                    menuItemExtra1.Text = "User Login";
                    menuItemExtra2.Text = "Detail information";
                    menuItemExtra3.Text = "Unit S/N";
                    SimulatorMenuItem.Text = "Hp Line Length";
                    menuItemFile.Text = "Kit type";
                    menuItemTools.Text = "Last Software check";
                    loginMenuItem.Text = "Last central calibration";
                    menuItemExtra9.Text = "License Status";
                    menuItemExtra7.Text = "Updates";
                    captionLabel14.Text = "Restart";
                    captionLabel13.Text = "Print Register";
                    captionLabel4.Text = "Number of Copies";
                    captionLabel3.Text = "Print PDF";
                    captionLabel2.Text = "How many protocol copies?";
                    captionLabel10.Text = "Save and print";
                    captionLabel1.Text = "Close the running test?";
                    // The PumpTestForm captions in EN mirror the IT set line for line. A control
                    // added to one case needs a matching line in each of the other eight, or it
                    // shows stale text after a language switch.
                    PumpTestForm.tabPage1.Text = "Pressure selection";
                    PumpTestForm.tabPage2.Text = "Wait for connection";
                    PumpTestForm.button1.Text = "Cancel";
                    PumpTestForm.label1.Text = "Num of Optional copies";
                    PumpTestForm.label4.Text = "Required pressure (psi)";
                    PumpTestForm.label6.Text = "Serial number required (optional)";
                    PumpTestForm.label3.Text = "Operator name (optional)";
                    PumpTestForm.button_last.Text = "End test";
                    PumpTestForm.label22.Text = "psi";
                    PumpTestForm.label15.Text = "Back to test";
                    InjectorTestForm.tabPage1.Text = "Setup";
                    InjectorTestForm.tabPage2.Text = "Test result";
                    InjectorTestForm.tabPage3.Text = "Cleaning test";
                    InjectorTestForm.label2.Text = "Injectors to test";
                    InjectorTestForm.label52.Text = "Test duration (sec.)";
                    InjectorTestForm.label50.Text = "Cleaning test duration (sec.)";
                    InjectorTestForm.label3.Text = "Reading interval starts";
                    InjectorTestForm.label49.Text = "Reading inverval ends";
                    InjectorTestForm.label5.Text = "Pressure for test (SET POINT)";
                    InjectorTestForm.label18.Text = "SET POINT tolerance (+/-)";
                    InjectorTestForm.label21.Text = "Cleaning test setpoint (psi)";
                    InjectorTestForm.label15.Text = "Injectors to test";
                    InjectorTestForm.label16.Text = "Injectors to test";
                    InjectorTestForm.label17.Text = "Injectors to test";
                    InjectorTestForm.label23.Text = "Injectors to test";
                    InjectorTestForm.label25.Text = "Injectors to test";
                    InjectorTestForm.label26.Text = "Injectors to test";
                    InjectorTestForm.button_addall1.Text = "Add all injectors";
                    InjectorTestForm.button_addall2.Text = "Add all injectors";
                    InjectorTestForm.button_addall3.Text = "Add all injectors";
                    InjectorTestForm.button_addall4.Text = "Add all injectors";
                    InjectorTestForm.button_addall5.Text = "Add all injectors";
                    InjectorTestForm.button_addall6.Text = "Add all injectors";
                    InjectorTestForm.button_removeall1.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall2.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall3.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall4.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall5.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall6.Text = "Remove all injectors";
                    // The EN and US instruction in label7 is the same sentence in both cases. An
                    // edit to one should be copied to the other to keep the two codes identical.
                    InjectorTestForm.label7.Text = "Select from the categories the number of injectors for each Group# test and enter the injection times.";
                    InjectorTestForm.label22.Text = "psi";
                    InjectorTestForm.label8.Text = "Cleaning test tolerance (+/-)";
                    InjectorTestForm.label13.Text = "Pump pressure control";
                    InjectorTestForm.label24.Text = "psi";
                    InjectorTestForm.button_START_TEST.Text = "Start test";
                    InjectorTestForm.button_last.Text = "End test";
                    FreeTestForm.tabPage1.Text = "Setup";
                    FreeTestForm.tabPage2.Text = "Internal check";
                    FreeTestForm.tabPage3.Text = "Return line test";
                    FreeTestForm.label2.Text = "Test duration (sec.)";
                    FreeTestForm.label9.Text = "Test duration (sec.)";
                    FreeTestForm.label12.Text = "Wait for return line flow...";
                    FreeTestForm.radio_ricircolo.Text = "Return line";
                    ReportsForm.tabPage_inj.Text = "Setup";
                    ReportsForm.tabPage_pompa.Text = "Pump control";
                    fip.label1.Text = "Software Release";
                    fip.label2.Text = "File Version";
                    formlimit.labela.Text = "Set-point modify";
                        // EN stores the same warning literal as IT and US, so after any of these
                        // three codes the field holds identical text.
                        ticket_exp_warn = "Attenzione! Stai per uscire senza registrare";
						break;

				// FR takes every string from StringVault. Several of its keys are shared with
				// other cases: 64229 with RS and GR, 50668 with CN and RS, 49170 and 52665 with
				// RS, 51021 with CN and GR, and 51165 with CN, RS, SL and GR. Editing the stored
				// text for one of those keys changes every case that uses it.
				case "FR":
                    // Menu_Login uses the same key in FR, RS and GR, so these three languages
                    // always show one shared text for this menu item.
                    Menu_Login.Text = StringVault.GetString(64229);
                    Menu_Opzioni.Text = StringVault.GetString(52730);
                    Menu_Settaggi.Text = StringVault.GetString(52226);
                    menuItemExtra7.Text = StringVault.GetString(52650);
                    menuItemExtra1.Text = StringVault.GetString(52237);
                    menuItemExtra2.Text = StringVault.GetString(52665);
                    menuItemExtra3.Text = StringVault.GetString(49170);
                    SimulatorMenuItem.Text = StringVault.GetString(50668);
                    menuItemFile.Text = StringVault.GetString(52674);
                    menuItemTools.Text = StringVault.GetString(52612);
                    loginMenuItem.Text = StringVault.GetString(52629);
                    menuItemExtra9.Text = StringVault.GetString(52645);
                    menuItemExtra7.Text = StringVault.GetString(52650);
                    captionLabel14.Text = StringVault.GetString(53246);
                    captionLabel13.Text = StringVault.GetString(51083);
                    captionLabel4.Text = StringVault.GetString(52746);
                    captionLabel3.Text = StringVault.GetString(52752);
                    captionLabel2.Text = StringVault.GetString(52323);
                    captionLabel10.Text = StringVault.GetString(52335);
                    captionLabel1.Text = StringVault.GetString(50222);
                    // The FR PumpTestForm captions each have their own key except label22, which
                    // shares its key with InjectorTestForm.label22 further down.
                    PumpTestForm.tabPage1.Text = StringVault.GetString(52347);
                    PumpTestForm.tabPage2.Text = StringVault.GetString(52686);
                    PumpTestForm.button1.Text = StringVault.GetString(52701);
                    PumpTestForm.label1.Text = StringVault.GetString(52711);
                    PumpTestForm.label4.Text = StringVault.GetString(52717);
                    PumpTestForm.label6.Text = StringVault.GetString(53218);
                    PumpTestForm.label3.Text = StringVault.GetString(53231);
                    PumpTestForm.button_last.Text = StringVault.GetString(53241);
                    // Key 52550 also labels InjectorTestForm.label22, so the two unit labels stay
                    // identical in FR. CN, RS and GR pair these two labels the same way with a key
                    // of their own, while SL uses two separate keys.
                    PumpTestForm.label22.Text = StringVault.GetString(52550);
                    PumpTestForm.label15.Text = StringVault.GetString(52242);
                    InjectorTestForm.tabPage1.Text = StringVault.GetString(52252);
                    InjectorTestForm.tabPage2.Text = StringVault.GetString(52275);
                    InjectorTestForm.tabPage3.Text = StringVault.GetString(52297);
                    InjectorTestForm.label2.Text = StringVault.GetString(52312);
                    InjectorTestForm.label52.Text = StringVault.GetString(53194);
                    InjectorTestForm.label50.Text = StringVault.GetString(53207);
                    InjectorTestForm.label3.Text = StringVault.GetString(53215);
                    InjectorTestForm.label49.Text = StringVault.GetString(53156);
                    InjectorTestForm.label5.Text = StringVault.GetString(53167);
                    InjectorTestForm.label18.Text = StringVault.GetString(53179);
                    InjectorTestForm.label21.Text = StringVault.GetString(53189);
                    // The seven injector-count labels all take key 52312, the same key as label2
                    // above, keeping them identical as in every other case.
                    InjectorTestForm.label15.Text = StringVault.GetString(52312);
                    InjectorTestForm.label16.Text = StringVault.GetString(52312);
                    InjectorTestForm.label17.Text = StringVault.GetString(52312);
                    InjectorTestForm.label23.Text = StringVault.GetString(52312);
                    InjectorTestForm.label25.Text = StringVault.GetString(52312);
                    InjectorTestForm.label26.Text = StringVault.GetString(52312);
                    // One key, 52566, captions all six add-all buttons in FR, and one key, 52524,
                    // captions all six remove-all buttons.
                    InjectorTestForm.button_addall1.Text = StringVault.GetString(52566);
                    InjectorTestForm.button_addall2.Text = StringVault.GetString(52566);
                    InjectorTestForm.button_addall3.Text = StringVault.GetString(52566);
                    InjectorTestForm.button_addall4.Text = StringVault.GetString(52566);
                    InjectorTestForm.button_addall5.Text = StringVault.GetString(52566);
                    InjectorTestForm.button_addall6.Text = StringVault.GetString(52566);
                    InjectorTestForm.button_removeall1.Text = StringVault.GetString(52524);
                    InjectorTestForm.button_removeall2.Text = StringVault.GetString(52524);
                    InjectorTestForm.button_removeall3.Text = StringVault.GetString(52524);
                    InjectorTestForm.button_removeall4.Text = StringVault.GetString(52524);
                    InjectorTestForm.button_removeall5.Text = StringVault.GetString(52524);
                    InjectorTestForm.button_removeall6.Text = StringVault.GetString(52524);
                    InjectorTestForm.label7.Text = StringVault.GetString(52532);
                    InjectorTestForm.label22.Text = StringVault.GetString(52550);
                    InjectorTestForm.label8.Text = StringVault.GetString(53117);
                    InjectorTestForm.label13.Text = StringVault.GetString(53132);
                    InjectorTestForm.label24.Text = StringVault.GetString(53147);
                    // button_START_TEST uses key 51021 in FR, CN and GR, so those three languages
                    // share one start-button text.
                    InjectorTestForm.button_START_TEST.Text = StringVault.GetString(51021);
                    InjectorTestForm.button_last.Text = StringVault.GetString(52362);
                    FreeTestForm.tabPage1.Text = StringVault.GetString(52381);
                    FreeTestForm.tabPage2.Text = StringVault.GetString(52398);
                    FreeTestForm.tabPage3.Text = StringVault.GetString(52423);
                    FreeTestForm.label2.Text = StringVault.GetString(52572);
                    FreeTestForm.label9.Text = StringVault.GetString(52572);
                    FreeTestForm.label12.Text = StringVault.GetString(52582);
                    FreeTestForm.radio_ricircolo.Text = StringVault.GetString(52602);
                    // FR's ReportsForm keys are used only here, so editing them affects the FR
                    // report tabs alone.
                    ReportsForm.tabPage_inj.Text = StringVault.GetString(52442);
                    ReportsForm.tabPage_pompa.Text = StringVault.GetString(52460);
                    fip.label1.Text = StringVault.GetString(52474);
                    fip.label2.Text = StringVault.GetString(52999);
                    // Key 51165 is shared by all five vault cases for formlimit.labela.
                    formlimit.labela.Text = StringVault.GetString(51165);
                    // Each vault case stores its ticket_exp_warn from its own key: 52762 here,
                    // then 51352, 54532, 56804 and 55558 in the later cases. The warning text can
                    // differ per language even though formlimit.labela does not.
                    ticket_exp_warn = StringVault.GetString(52762);
					break;

				// BR, like EN and US, uses only literals, here in Portuguese, and sets both
				// captionLabel11 and its own ticket_exp_warn text. Characters such as ç, ã and ó
				// survive only if the source file keeps an encoding that holds them when it is
				// compiled.
				case "BR":
					Menu_Login.Text = "Acesso Usuário";                    
                    Menu_Opzioni.Text = "Opções";
                    Menu_Settaggi.Text = "Dados Sistema";
                    menuItemExtra1.Text = "Acesso Usuário";
                    menuItemExtra2.Text = "Informações";
                    menuItemExtra3.Text = "Número de S/N";
                    SimulatorMenuItem.Text = "Extensão linha HP";
                    menuItemFile.Text = "Tipo Kit";                   
                    menuItemTools.Text = "Última Verificação Software";
                    loginMenuItem.Text = "Última Calibração Central";
                    menuItemExtra9.Text = "Estado Licença";
                    menuItemExtra7.Text = "Atualizações";
                    captionLabel14.Text = "Reiniciar";
                    captionLabel13.Text = "Imprimir Registro";
                    captionLabel4.Text = "Número de Cópias";
                    captionLabel3.Text = "Imprimir PDF";
                    // BR is one of the four cases that set captionLabel11, together with IT, US
                    // and SL. After a BR call this caption carries BR text until another of those
                    // four cases replaces it.
                    captionLabel11.Text = "Conecte a bomba à máquina e pressione novamente o botão Imprime";                    
                    captionLabel2.Text = "Quantas cópias do protocolo devem ser impressas?";
                    captionLabel10.Text = "Salvar e imprimir";
                    captionLabel1.Text = "Terminar o teste em execução?";
                    PumpTestForm.tabPage1.Text = "Seleção de pressão";
                    PumpTestForm.tabPage2.Text = "Esperando conexão";
                    PumpTestForm.button1.Text = "Cancelar";
                    PumpTestForm.label1.Text = "Número opcional de cópias";
                    PumpTestForm.label4.Text = "Pressão necessária (psi)";
                    PumpTestForm.label6.Text = "Número de série necessário (opcional)";
                    PumpTestForm.label3.Text = "Nome do operador (opcional)";
                    PumpTestForm.button_last.Text = "Fim do teste";
                    PumpTestForm.label22.Text = "psi";
                    PumpTestForm.label15.Text = "Retornar para teste";
                    // BR's InjectorTestForm captions follow the same control list as IT and EN, so
                    // the three literal cases can be compared line by line when adding or renaming
                    // a control.
                    InjectorTestForm.tabPage1.Text = "Configuração";
                    InjectorTestForm.tabPage2.Text = "Resultado do teste";
                    InjectorTestForm.tabPage3.Text = "Teste de limpeza";
                    InjectorTestForm.label2.Text = "Injetores para testar";
                    InjectorTestForm.label52.Text = "Duração do teste (seg.)";
                    InjectorTestForm.label50.Text = "Duração do teste de limpeza (seg.)";
                    InjectorTestForm.label3.Text = "Início do intervalo de leitura";
                    InjectorTestForm.label49.Text = "Fim do intervalo de leitura";
                    InjectorTestForm.label5.Text = "Pressão para teste (PONTO)";
                    InjectorTestForm.label18.Text = "Tolerância PONTO (+/-)";
                    InjectorTestForm.label21.Text = "Ponto de definição do teste de limpeza (psi)";
                    InjectorTestForm.label15.Text = "Injetores para testar";
                    InjectorTestForm.label16.Text = "Injetores para testar";
                    InjectorTestForm.label17.Text = "Injetores para testar";
                    InjectorTestForm.label23.Text = "Injetores para testar";
                    InjectorTestForm.label25.Text = "Injetores para testar";
                    InjectorTestForm.label26.Text = "Injetores para testar";
                    InjectorTestForm.button_addall1.Text = "Adicionar todos os injetores";
                    InjectorTestForm.button_addall2.Text = "Adicionar todos os injetores";
                    InjectorTestForm.button_addall3.Text = "Adicionar todos os injetores";
                    InjectorTestForm.button_addall4.Text = "Adicionar todos os injetores";
                    InjectorTestForm.button_addall5.Text = "Adicionar todos os injetores";
                    InjectorTestForm.button_addall6.Text = "Adicionar todos os injetores";
                    InjectorTestForm.button_removeall1.Text = "Remover todos os injetores";
                    InjectorTestForm.button_removeall2.Text = "Remover todos os injetores";
                    InjectorTestForm.button_removeall3.Text = "Remover todos os injetores";
                    InjectorTestForm.button_removeall4.Text = "Remover todos os injetores";
                    InjectorTestForm.button_removeall5.Text = "Remover todos os injetores";
                    InjectorTestForm.button_removeall6.Text = "Remover todos os injetores";
                    InjectorTestForm.label7.Text = "Selecione as categorias de injetores para cada Grupo # para testar e definir o tempo de injeção. Para os parâmetros de cada Grupo#, Por favor siga as instruções.";
                    InjectorTestForm.label22.Text = "psi";
                    InjectorTestForm.label8.Text = "Tolerância no teste de limpeza (+/-)";
                    InjectorTestForm.label13.Text = "Controle de pressão da bomba";
                    InjectorTestForm.label24.Text = "psi";
                    InjectorTestForm.button_START_TEST.Text = "Iniciar teste";
                    InjectorTestForm.button_last.Text = "Fim do teste";
                    FreeTestForm.tabPage1.Text = "Configuração";
                    FreeTestForm.tabPage2.Text = "Verificação interna";
                    FreeTestForm.tabPage3.Text = "Teste de linha de retorno";
                    FreeTestForm.label2.Text = "Duração de teste (seg.)";
                    FreeTestForm.label9.Text = "Duração de teste (seg.)";
                    FreeTestForm.label12.Text = "Aguardando o fluxo de retorno...";
                    FreeTestForm.radio_ricircolo.Text = "Linha de retorno";
                    ReportsForm.tabPage_inj.Text = "Configuração";
                    ReportsForm.tabPage_pompa.Text = "Controle bomba";
                    fip.label1.Text = "Versão do Software";
                    fip.label2.Text = "Versão do Arquivo";
                    formlimit.labela.Text = "Modificar Ponto";
                    // BR's warning literal is its own text. It differs from the literal that IT,
                    // EN and US store, so the field's content depends on which of these four codes
                    // was applied last.
                    ticket_exp_warn = "Atenção! Você está prestes a sair sem salvar";
					break;
				// US repeats the EN literals. It adds captionLabel11, placed after captionLabel10,
				// and its position has no effect since each line is independent.
				case "US":

                    Menu_Login.Text = "User Login";
                    Menu_Opzioni.Text = "Options";
                    Menu_Settaggi.Text = "Setup";
                    menuItemExtra1.Text = "User Login";
                    menuItemExtra2.Text = "Detail information";
                    menuItemExtra3.Text = "Unit S/N";
                    SimulatorMenuItem.Text = "Hp Line Length";
                    menuItemFile.Text = "Kit type";
                    menuItemTools.Text = "Last Software check";
                    loginMenuItem.Text = "Last central calibration";
                    menuItemExtra9.Text = "License Status";
                    menuItemExtra7.Text = "Updates";
                    captionLabel14.Text = "Restart";
                    captionLabel13.Text = "Print Register";
                    captionLabel4.Text = "Number of Copies";
                    captionLabel3.Text = "Print PDF";
                    captionLabel2.Text = "How many protocol copies?";
                    captionLabel10.Text = "Save and print";
                    // This assignment exists in US but not in EN. After switching from US to EN,
                    // captionLabel11 keeps this US text.
                    captionLabel11.Text = "Connect the pump to the machine and press Print button again";
                    captionLabel1.Text = "Close the running test?";
                    PumpTestForm.tabPage1.Text = "Pressure selection";
                    PumpTestForm.tabPage2.Text = "Wait for connection";
                    PumpTestForm.button1.Text = "Cancel";
                    PumpTestForm.label1.Text = "Num of Optional copies";
                    PumpTestForm.label4.Text = "Required pressure (psi)";
                    PumpTestForm.label6.Text = "Serial number required (optional)";
                    PumpTestForm.label3.Text = "Operator name (optional)";
                    PumpTestForm.button_last.Text = "End test";
                    PumpTestForm.label22.Text = "psi";
                    PumpTestForm.label15.Text = "Back to test";
                    InjectorTestForm.tabPage1.Text = "Setup";
                    InjectorTestForm.tabPage2.Text = "Test result";
                    InjectorTestForm.tabPage3.Text = "Cleaning test";
                    InjectorTestForm.label2.Text = "Injectors to test";
                    InjectorTestForm.label52.Text = "Test duration (sec.)";
                    InjectorTestForm.label50.Text = "Cleaning test duration (sec.)";
                    InjectorTestForm.label3.Text = "Reading interval starts";
                    InjectorTestForm.label49.Text = "Reading inverval ends";
                    InjectorTestForm.label5.Text = "Pressure for test (SET POINT)";
                    InjectorTestForm.label18.Text = "SET POINT tolerance (+/-)";
                    InjectorTestForm.label21.Text = "Cleaning test setpoint (psi)";
                    InjectorTestForm.label15.Text = "Injectors to test";
                    InjectorTestForm.label16.Text = "Injectors to test";
                    InjectorTestForm.label17.Text = "Injectors to test";
                    InjectorTestForm.label23.Text = "Injectors to test";
                    InjectorTestForm.label25.Text = "Injectors to test";
                    InjectorTestForm.label26.Text = "Injectors to test";
                    InjectorTestForm.button_addall1.Text = "Add all injectors";
                    InjectorTestForm.button_addall2.Text = "Add all injectors";
                    InjectorTestForm.button_addall3.Text = "Add all injectors";
                    InjectorTestForm.button_addall4.Text = "Add all injectors";
                    InjectorTestForm.button_addall5.Text = "Add all injectors";
                    InjectorTestForm.button_addall6.Text = "Add all injectors";
                    InjectorTestForm.button_removeall1.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall2.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall3.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall4.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall5.Text = "Remove all injectors";
                    InjectorTestForm.button_removeall6.Text = "Remove all injectors";
                    InjectorTestForm.label7.Text = "Select from the categories the number of injectors for each Group# test and enter the injection times.";
                    InjectorTestForm.label22.Text = "psi";
                    InjectorTestForm.label8.Text = "Cleaning test tolerance (+/-)";
                    InjectorTestForm.label13.Text = "Pump pressure control";
                    InjectorTestForm.label24.Text = "psi";
                    InjectorTestForm.button_START_TEST.Text = "Start test";
                    InjectorTestForm.button_last.Text = "End test";
                    FreeTestForm.tabPage1.Text = "Setup";
                    FreeTestForm.tabPage2.Text = "Internal check";
                    FreeTestForm.tabPage3.Text = "Return line test";
                    FreeTestForm.label2.Text = "Test duration (sec.)";
                    FreeTestForm.label9.Text = "Test duration (sec.)";
                    FreeTestForm.label12.Text = "Wait for return line flow...";
                    FreeTestForm.radio_ricircolo.Text = "Return line";
                    ReportsForm.tabPage_inj.Text = "Setup";
                    ReportsForm.tabPage_pompa.Text = "Pump control";
                    fip.label1.Text = "Software Release";
                    fip.label2.Text = "File Version";
                    formlimit.labela.Text = "Set-point modify";
                        // US stores the same literal in ticket_exp_warn as IT and EN.
                        ticket_exp_warn = "Attenzione! Stai per uscire senza registrare";
					break;
				// CN takes every string from StringVault and reuses keys inside the case. 52797
				// serves both login menu items, and 52934 serves captionLabel4 and
				// PumpTestForm.label1. 51464 serves PumpTestForm.tabPage2 and
				// FreeTestForm.tabPage1, and 51525 serves both label22 controls. Changing the
				// stored text of one such key relabels every control that uses it.
				case "CN":
                    Menu_Login.Text = StringVault.GetString(52797);
                    Menu_Opzioni.Text = StringVault.GetString(52809);
                    Menu_Settaggi.Text = StringVault.GetString(52817);
                    menuItemExtra1.Text = StringVault.GetString(52797);
                    menuItemExtra2.Text = StringVault.GetString(52829);
                    menuItemExtra3.Text = StringVault.GetString(52838);
                    // Key 50668 for SimulatorMenuItem is shared with FR and RS.
                    SimulatorMenuItem.Text = StringVault.GetString(50668);
                    menuItemFile.Text = StringVault.GetString(52846);
                    menuItemTools.Text = StringVault.GetString(52857);
                    loginMenuItem.Text = StringVault.GetString(52873);
                    menuItemExtra9.Text = StringVault.GetString(52888);
                    menuItemExtra7.Text = StringVault.GetString(52897);
                    captionLabel14.Text = StringVault.GetString(52917);
                    captionLabel13.Text = StringVault.GetString(52929);
                    captionLabel4.Text = StringVault.GetString(52934);
                    captionLabel3.Text = StringVault.GetString(52940);
                    captionLabel2.Text = StringVault.GetString(52953);
                    captionLabel10.Text = StringVault.GetString(52962);
                    captionLabel1.Text = StringVault.GetString(52974);
                    PumpTestForm.tabPage1.Text = StringVault.GetString(52985);
                    PumpTestForm.tabPage2.Text = StringVault.GetString(51464);
                    PumpTestForm.button1.Text = StringVault.GetString(51476);
                    // PumpTestForm.label1 reuses captionLabel4's key 52934, so in CN these two
                    // controls always match.
                    PumpTestForm.label1.Text = StringVault.GetString(52934);
                    PumpTestForm.label4.Text = StringVault.GetString(51489);
                    PumpTestForm.label6.Text = StringVault.GetString(51499);
                    PumpTestForm.label3.Text = StringVault.GetString(51508);
                    PumpTestForm.button_last.Text = StringVault.GetString(51515);
                    PumpTestForm.label22.Text = StringVault.GetString(51525);
                    PumpTestForm.label15.Text = StringVault.GetString(51541);
                    InjectorTestForm.tabPage1.Text = StringVault.GetString(51548);
                    InjectorTestForm.tabPage2.Text = StringVault.GetString(51573);
                    InjectorTestForm.tabPage3.Text = StringVault.GetString(51586);
                    InjectorTestForm.label2.Text = StringVault.GetString(51599);
                    InjectorTestForm.label52.Text = StringVault.GetString(51606);
                    InjectorTestForm.label50.Text = StringVault.GetString(51617);
                    InjectorTestForm.label3.Text = StringVault.GetString(51625);
                    InjectorTestForm.label49.Text = StringVault.GetString(51630);
                    InjectorTestForm.label5.Text = StringVault.GetString(51643);
                    InjectorTestForm.label18.Text = StringVault.GetString(51655);
                    InjectorTestForm.label21.Text = StringVault.GetString(51665);
                    // All seven injector-count labels take 51599, the key of label2, just as the
                    // other cases keep them identical.
                    InjectorTestForm.label15.Text = StringVault.GetString(51599);
                    InjectorTestForm.label16.Text = StringVault.GetString(51599);
                    InjectorTestForm.label17.Text = StringVault.GetString(51599);
                    InjectorTestForm.label23.Text = StringVault.GetString(51599);
                    InjectorTestForm.label25.Text = StringVault.GetString(51599);
                    InjectorTestForm.label26.Text = StringVault.GetString(51599);
                    InjectorTestForm.button_addall1.Text = StringVault.GetString(51668);
                    InjectorTestForm.button_addall2.Text = StringVault.GetString(51668);
                    InjectorTestForm.button_addall3.Text = StringVault.GetString(51668);
                    InjectorTestForm.button_addall4.Text = StringVault.GetString(51668);
                    InjectorTestForm.button_addall5.Text = StringVault.GetString(51668);
                    InjectorTestForm.button_addall6.Text = StringVault.GetString(51668);
                    InjectorTestForm.button_removeall1.Text = StringVault.GetString(51675);
                    InjectorTestForm.button_removeall2.Text = StringVault.GetString(51675);
                    InjectorTestForm.button_removeall3.Text = StringVault.GetString(51675);
                    InjectorTestForm.button_removeall4.Text = StringVault.GetString(51675);
                    InjectorTestForm.button_removeall5.Text = StringVault.GetString(51675);
                    InjectorTestForm.button_removeall6.Text = StringVault.GetString(51675);
                    InjectorTestForm.label7.Text = StringVault.GetString(51681);
                    InjectorTestForm.label22.Text = StringVault.GetString(51525);
                    InjectorTestForm.label8.Text = StringVault.GetString(51691);
                    InjectorTestForm.label13.Text = StringVault.GetString(51704);
                    InjectorTestForm.label24.Text = StringVault.GetString(51207);
                    // button_START_TEST shares key 51021 with FR and GR.
                    InjectorTestForm.button_START_TEST.Text = StringVault.GetString(51021);
                    InjectorTestForm.button_last.Text = StringVault.GetString(51216);
                    // FreeTestForm.tabPage1 uses 51464, the same key as PumpTestForm.tabPage2
                    // above, so the two tab captions read the same in CN.
                    FreeTestForm.tabPage1.Text = StringVault.GetString(51464);
                    FreeTestForm.tabPage2.Text = StringVault.GetString(51236);
                    FreeTestForm.tabPage3.Text = StringVault.GetString(51252);
                    FreeTestForm.label2.Text = StringVault.GetString(51275);
                    FreeTestForm.label9.Text = StringVault.GetString(51275);
                    FreeTestForm.label12.Text = StringVault.GetString(51285);
                    FreeTestForm.radio_ricircolo.Text = StringVault.GetString(51304);
                    ReportsForm.tabPage_inj.Text = StringVault.GetString(51318);
                    ReportsForm.tabPage_pompa.Text = StringVault.GetString(51339);
                    // fip's labels use keys 50506 and 50514 in both CN and RS.
                    fip.label1.Text = StringVault.GetString(50506);
                    fip.label2.Text = StringVault.GetString(50514);
                    formlimit.labela.Text = StringVault.GetString(51165);
                    // CN stores its own warning text from key 51352 into the field.
                    ticket_exp_warn = StringVault.GetString(51352);
					break;

				// RS takes every string from StringVault. It shares keys with FR (64229, 52665,
				// 49170, 50668), with CN (52929, 51665, 50506, 50514) and with all vault cases
				// (51165). Within the case, 52196 covers the seven injector-count labels and 52139
				// covers both label22 controls.
				case "RS":
                    Menu_Login.Text = StringVault.GetString(64229);
                    Menu_Opzioni.Text = StringVault.GetString(51382);
                    Menu_Settaggi.Text = StringVault.GetString(51393);
                    menuItemExtra1.Text = StringVault.GetString(51407);
                    // menuItemExtra2 and menuItemExtra3 use the same keys as in FR, so these two
                    // menu items read the same in RS and FR.
                    menuItemExtra2.Text = StringVault.GetString(52665);
                    menuItemExtra3.Text = StringVault.GetString(49170);
                    SimulatorMenuItem.Text = StringVault.GetString(50668);
                    menuItemFile.Text = StringVault.GetString(51414);
                    menuItemTools.Text = StringVault.GetString(51425);
                    loginMenuItem.Text = StringVault.GetString(51444);
                    menuItemExtra9.Text = StringVault.GetString(51977);
                    menuItemExtra7.Text = StringVault.GetString(51985);
                    captionLabel14.Text = StringVault.GetString(51997);
                    // captionLabel13 shares key 52929 with the CN case.
                    captionLabel13.Text = StringVault.GetString(52929);
                    captionLabel4.Text = StringVault.GetString(52015);
                    captionLabel3.Text = StringVault.GetString(52020);
                    captionLabel2.Text = StringVault.GetString(52033);
                    captionLabel10.Text = StringVault.GetString(52043);
                    captionLabel1.Text = StringVault.GetString(52052);
                    PumpTestForm.tabPage1.Text = StringVault.GetString(52060);
                    PumpTestForm.tabPage2.Text = StringVault.GetString(52077);
                    PumpTestForm.button1.Text = StringVault.GetString(52089);
                    PumpTestForm.label1.Text = StringVault.GetString(52097);
                    PumpTestForm.label4.Text = StringVault.GetString(52103);
                    PumpTestForm.label6.Text = StringVault.GetString(52113);
                    PumpTestForm.label3.Text = StringVault.GetString(52123);
                    PumpTestForm.button_last.Text = StringVault.GetString(52131);
                    // Key 52139 also labels InjectorTestForm.label22 below, keeping the two unit
                    // labels identical in RS.
                    PumpTestForm.label22.Text = StringVault.GetString(52139);
                    PumpTestForm.label15.Text = StringVault.GetString(52146);
                    InjectorTestForm.tabPage1.Text = StringVault.GetString(52152);
                    InjectorTestForm.tabPage2.Text = StringVault.GetString(52172);
                    InjectorTestForm.tabPage3.Text = StringVault.GetString(52186);
                    InjectorTestForm.label2.Text = StringVault.GetString(52196);
                    InjectorTestForm.label52.Text = StringVault.GetString(52215);
                    InjectorTestForm.label50.Text = StringVault.GetString(51715);
                    InjectorTestForm.label3.Text = StringVault.GetString(51720);
                    InjectorTestForm.label49.Text = StringVault.GetString(51726);
                    InjectorTestForm.label5.Text = StringVault.GetString(51737);
                    InjectorTestForm.label18.Text = StringVault.GetString(51742);
                    // label21 shares key 51665 with the CN case.
                    InjectorTestForm.label21.Text = StringVault.GetString(51665);
                    // The seven injector-count labels all take 52196, the key already used for
                    // label2 in this case.
                    InjectorTestForm.label15.Text = StringVault.GetString(52196);
                    InjectorTestForm.label16.Text = StringVault.GetString(52196);
                    InjectorTestForm.label17.Text = StringVault.GetString(52196);
                    InjectorTestForm.label23.Text = StringVault.GetString(52196);
                    InjectorTestForm.label25.Text = StringVault.GetString(52196);
                    InjectorTestForm.label26.Text = StringVault.GetString(52196);
                    InjectorTestForm.button_addall1.Text = StringVault.GetString(51753);
                    InjectorTestForm.button_addall2.Text = StringVault.GetString(51753);
                    InjectorTestForm.button_addall3.Text = StringVault.GetString(51753);
                    InjectorTestForm.button_addall4.Text = StringVault.GetString(51753);
                    InjectorTestForm.button_addall5.Text = StringVault.GetString(51753);
                    InjectorTestForm.button_addall6.Text = StringVault.GetString(51753);
                    InjectorTestForm.button_removeall1.Text = StringVault.GetString(51756);
                    InjectorTestForm.button_removeall2.Text = StringVault.GetString(51756);
                    InjectorTestForm.button_removeall3.Text = StringVault.GetString(51756);
                    InjectorTestForm.button_removeall4.Text = StringVault.GetString(51756);
                    InjectorTestForm.button_removeall5.Text = StringVault.GetString(51756);
                    InjectorTestForm.button_removeall6.Text = StringVault.GetString(51756);
                    InjectorTestForm.label7.Text = StringVault.GetString(51762);
                    InjectorTestForm.label22.Text = StringVault.GetString(52139);
                    InjectorTestForm.label8.Text = StringVault.GetString(51777);
                    InjectorTestForm.label13.Text = StringVault.GetString(51789);
                    InjectorTestForm.label24.Text = StringVault.GetString(51798);
                    InjectorTestForm.button_START_TEST.Text = StringVault.GetString(51811);
                    InjectorTestForm.button_last.Text = StringVault.GetString(51819);
                    FreeTestForm.tabPage1.Text = StringVault.GetString(51837);
                    FreeTestForm.tabPage2.Text = StringVault.GetString(51852);
                    FreeTestForm.tabPage3.Text = StringVault.GetString(51873);
                    FreeTestForm.label2.Text = StringVault.GetString(51899);
                    FreeTestForm.label9.Text = StringVault.GetString(51899);
                    FreeTestForm.label12.Text = StringVault.GetString(51909);
                    FreeTestForm.radio_ricircolo.Text = StringVault.GetString(51924);
                    ReportsForm.tabPage_inj.Text = StringVault.GetString(51941);
                    ReportsForm.tabPage_pompa.Text = StringVault.GetString(51959);
                    fip.label1.Text = StringVault.GetString(50506);
                    fip.label2.Text = StringVault.GetString(50514);
                    formlimit.labela.Text = StringVault.GetString(51165);
                    // RS stores its own warning text from key 54532 into the field.
                    ticket_exp_warn = StringVault.GetString(54532);
					break;

				// SL takes every string from StringVault and also sets captionLabel11, using the
				// key that IT uses. SL reuses 54124 for captionLabel3 and
				// InjectorTestForm.label18, and shares 53879 with GR for label21. It gives
				// FreeTestForm's label2 and label9 separate keys, and the two label22 controls
				// separate keys.
				case "SL":
                    Menu_Login.Text = StringVault.GetString(53380);
                    Menu_Opzioni.Text = StringVault.GetString(53388);
                    Menu_Settaggi.Text = StringVault.GetString(53397);
                    menuItemExtra1.Text = StringVault.GetString(53408);
                    menuItemExtra2.Text = StringVault.GetString(53428);
                    menuItemExtra3.Text = StringVault.GetString(53448);
                    SimulatorMenuItem.Text = StringVault.GetString(53467);
                    menuItemFile.Text = StringVault.GetString(53483);
                    menuItemTools.Text = StringVault.GetString(54022);
                    loginMenuItem.Text = StringVault.GetString(54051);
                    menuItemExtra9.Text = StringVault.GetString(54068);
                    menuItemExtra7.Text = StringVault.GetString(54074);
                    captionLabel14.Text = StringVault.GetString(54093);
                    captionLabel13.Text = StringVault.GetString(54112);
                    captionLabel4.Text = StringVault.GetString(54118);
                    captionLabel3.Text = StringVault.GetString(54124);
                    // Same key as the IT case's captionLabel11, so IT and SL always show the same
                    // text for this caption.
                    captionLabel11.Text = StringVault.GetString(51104);
                    captionLabel2.Text = StringVault.GetString(50203);
                    captionLabel10.Text = StringVault.GetString(54134);
                    captionLabel1.Text = StringVault.GetString(54149);
                    PumpTestForm.tabPage1.Text = StringVault.GetString(54158);
                    PumpTestForm.tabPage2.Text = StringVault.GetString(54173);
                    PumpTestForm.button1.Text = StringVault.GetString(54188);
                    PumpTestForm.label1.Text = StringVault.GetString(54196);
                    PumpTestForm.label4.Text = StringVault.GetString(54202);
                    PumpTestForm.label6.Text = StringVault.GetString(54212);
                    PumpTestForm.label3.Text = StringVault.GetString(54222);
                    PumpTestForm.button_last.Text = StringVault.GetString(54233);
                    PumpTestForm.label22.Text = StringVault.GetString(54243);
                    PumpTestForm.label15.Text = StringVault.GetString(54260);
                    InjectorTestForm.tabPage1.Text = StringVault.GetString(54271);
                    InjectorTestForm.tabPage2.Text = StringVault.GetString(53774);
                    InjectorTestForm.tabPage3.Text = StringVault.GetString(53795);
                    InjectorTestForm.label2.Text = StringVault.GetString(53810);
                    InjectorTestForm.label52.Text = StringVault.GetString(53820);
                    InjectorTestForm.label50.Text = StringVault.GetString(53835);
                    InjectorTestForm.label3.Text = StringVault.GetString(53840);
                    InjectorTestForm.label49.Text = StringVault.GetString(53847);
                    InjectorTestForm.label5.Text = StringVault.GetString(53863);
                    // label18 reuses key 54124 from captionLabel3, so in SL these two controls
                    // always match.
                    InjectorTestForm.label18.Text = StringVault.GetString(54124);
                    // label21 uses 53879, the key the GR case also uses for label21.
                    InjectorTestForm.label21.Text = StringVault.GetString(53879);
                    // As in every case, the seven injector-count labels share label2's key, 53810.
                    InjectorTestForm.label15.Text = StringVault.GetString(53810);
                    InjectorTestForm.label16.Text = StringVault.GetString(53810);
                    InjectorTestForm.label17.Text = StringVault.GetString(53810);
                    InjectorTestForm.label23.Text = StringVault.GetString(53810);
                    InjectorTestForm.label25.Text = StringVault.GetString(53810);
                    InjectorTestForm.label26.Text = StringVault.GetString(53810);
                    InjectorTestForm.button_addall1.Text = StringVault.GetString(53883);
                    InjectorTestForm.button_addall2.Text = StringVault.GetString(53883);
                    InjectorTestForm.button_addall3.Text = StringVault.GetString(53883);
                    InjectorTestForm.button_addall4.Text = StringVault.GetString(53883);
                    InjectorTestForm.button_addall5.Text = StringVault.GetString(53883);
                    InjectorTestForm.button_addall6.Text = StringVault.GetString(53883);
                    InjectorTestForm.button_removeall1.Text = StringVault.GetString(53887);
                    InjectorTestForm.button_removeall2.Text = StringVault.GetString(53887);
                    InjectorTestForm.button_removeall3.Text = StringVault.GetString(53887);
                    InjectorTestForm.button_removeall4.Text = StringVault.GetString(53887);
                    InjectorTestForm.button_removeall5.Text = StringVault.GetString(53887);
                    InjectorTestForm.button_removeall6.Text = StringVault.GetString(53887);
                    InjectorTestForm.label7.Text = StringVault.GetString(50448);
                    // SL is the only vault case whose two label22 controls use different keys:
                    // 54243 on PumpTestForm and 53900 here.
                    InjectorTestForm.label22.Text = StringVault.GetString(53900);
                    InjectorTestForm.label8.Text = StringVault.GetString(53921);
                    InjectorTestForm.label13.Text = StringVault.GetString(53935);
                    InjectorTestForm.label24.Text = StringVault.GetString(53942);
                    InjectorTestForm.button_START_TEST.Text = StringVault.GetString(53948);
                    InjectorTestForm.button_last.Text = StringVault.GetString(53959);
                    FreeTestForm.tabPage1.Text = StringVault.GetString(53979);
                    FreeTestForm.tabPage2.Text = StringVault.GetString(53999);
                    FreeTestForm.tabPage3.Text = StringVault.GetString(56583);
                    // SL is the only case where label2 and label9 take different texts, from keys
                    // 56598 and 64235. Editing one of those keys changes just one of the two
                    // labels.
                    FreeTestForm.label2.Text = StringVault.GetString(56598);
                    FreeTestForm.label9.Text = StringVault.GetString(64235);
                    FreeTestForm.label12.Text = StringVault.GetString(56619);
                    FreeTestForm.radio_ricircolo.Text = StringVault.GetString(56634);
                    ReportsForm.tabPage_inj.Text = StringVault.GetString(56651);
                    ReportsForm.tabPage_pompa.Text = StringVault.GetString(56671);
                    fip.label1.Text = StringVault.GetString(56687);
                    fip.label2.Text = StringVault.GetString(56696);
                    formlimit.labela.Text = StringVault.GetString(51165);
                    // SL stores its own warning text from key 56804 into the field.
                    ticket_exp_warn = StringVault.GetString(56804);
					break;

				// GR takes every string from StringVault. It shares 64229 with FR and RS, 53879
				// with SL, 51021 with FR and CN, and 51165 with all vault cases. Within the case,
				// 57224 covers the seven injector-count labels, 57157 both label22 controls and
				// 56910 FreeTestForm's label2 and label9. 57178 is used for both
				// InjectorTestForm.tabPage1 and FreeTestForm.label12.
				case "GR":
                    Menu_Login.Text = StringVault.GetString(64229);
                    Menu_Opzioni.Text = StringVault.GetString(56331);
                    Menu_Settaggi.Text = StringVault.GetString(56338);
                    menuItemExtra1.Text = StringVault.GetString(56348);
                    menuItemExtra2.Text = StringVault.GetString(56366);
                    menuItemExtra3.Text = StringVault.GetString(56379);
                    SimulatorMenuItem.Text = StringVault.GetString(56394);
                    menuItemFile.Text = StringVault.GetString(56408);
                    menuItemTools.Text = StringVault.GetString(56429);
                    loginMenuItem.Text = StringVault.GetString(56447);
                    menuItemExtra9.Text = StringVault.GetString(56463);
                    menuItemExtra7.Text = StringVault.GetString(56469);
                    captionLabel14.Text = StringVault.GetString(56485);
                    captionLabel13.Text = StringVault.GetString(56500);
                    captionLabel4.Text = StringVault.GetString(56509);
                    captionLabel3.Text = StringVault.GetString(56516);
                    captionLabel2.Text = StringVault.GetString(56528);
                    captionLabel10.Text = StringVault.GetString(56541);
                    captionLabel1.Text = StringVault.GetString(56553);
                    PumpTestForm.tabPage1.Text = StringVault.GetString(56563);
                    PumpTestForm.tabPage2.Text = StringVault.GetString(57088);
                    PumpTestForm.button1.Text = StringVault.GetString(57102);
                    PumpTestForm.label1.Text = StringVault.GetString(57108);
                    PumpTestForm.label4.Text = StringVault.GetString(50270);
                    PumpTestForm.label6.Text = StringVault.GetString(57119);
                    PumpTestForm.label3.Text = StringVault.GetString(57130);
                    PumpTestForm.button_last.Text = StringVault.GetString(57139);
                    // Key 57157 also labels InjectorTestForm.label22 below, keeping the two unit
                    // labels identical in GR.
                    PumpTestForm.label22.Text = StringVault.GetString(57157);
                    PumpTestForm.label15.Text = StringVault.GetString(57175);
                    InjectorTestForm.tabPage1.Text = StringVault.GetString(57178);
                    InjectorTestForm.tabPage2.Text = StringVault.GetString(57197);
                    InjectorTestForm.tabPage3.Text = StringVault.GetString(57214);
                    InjectorTestForm.label2.Text = StringVault.GetString(57224);
                    InjectorTestForm.label52.Text = StringVault.GetString(57235);
                    InjectorTestForm.label50.Text = StringVault.GetString(57240);
                    InjectorTestForm.label3.Text = StringVault.GetString(57249);
                    InjectorTestForm.label49.Text = StringVault.GetString(57255);
                    InjectorTestForm.label5.Text = StringVault.GetString(50967);
                    InjectorTestForm.label18.Text = StringVault.GetString(57274);
                    // label21 shares key 53879 with the SL case.
                    InjectorTestForm.label21.Text = StringVault.GetString(53879);
                    InjectorTestForm.label15.Text = StringVault.GetString(57224);
                    InjectorTestForm.label16.Text = StringVault.GetString(57224);
                    InjectorTestForm.label17.Text = StringVault.GetString(57224);
                    InjectorTestForm.label23.Text = StringVault.GetString(57224);
                    InjectorTestForm.label25.Text = StringVault.GetString(57224);
                    InjectorTestForm.label26.Text = StringVault.GetString(57224);
                    InjectorTestForm.button_addall1.Text = StringVault.GetString(57287);
                    InjectorTestForm.button_addall2.Text = StringVault.GetString(57287);
                    InjectorTestForm.button_addall3.Text = StringVault.GetString(57287);
                    InjectorTestForm.button_addall4.Text = StringVault.GetString(57287);
                    InjectorTestForm.button_addall5.Text = StringVault.GetString(57287);
                    InjectorTestForm.button_addall6.Text = StringVault.GetString(57287);
                    InjectorTestForm.button_removeall1.Text = StringVault.GetString(57295);
                    InjectorTestForm.button_removeall2.Text = StringVault.GetString(57295);
                    InjectorTestForm.button_removeall3.Text = StringVault.GetString(57295);
                    InjectorTestForm.button_removeall4.Text = StringVault.GetString(57295);
                    InjectorTestForm.button_removeall5.Text = StringVault.GetString(57295);
                    InjectorTestForm.button_removeall6.Text = StringVault.GetString(57295);
                    InjectorTestForm.label7.Text = StringVault.GetString(57301);
                    InjectorTestForm.label22.Text = StringVault.GetString(57157);
                    InjectorTestForm.label8.Text = StringVault.GetString(57319);
                    InjectorTestForm.label13.Text = StringVault.GetString(57331);
                    InjectorTestForm.label24.Text = StringVault.GetString(57338);
                    // button_START_TEST shares key 51021 with FR and CN.
                    InjectorTestForm.button_START_TEST.Text = StringVault.GetString(51021);
                    InjectorTestForm.button_last.Text = StringVault.GetString(56835);
                    FreeTestForm.tabPage1.Text = StringVault.GetString(56855);
                    FreeTestForm.tabPage2.Text = StringVault.GetString(56875);
                    FreeTestForm.tabPage3.Text = StringVault.GetString(56896);
                    // label2 and label9 both take 56910, matching the pattern of every case except
                    // SL.
                    FreeTestForm.label2.Text = StringVault.GetString(56910);
                    FreeTestForm.label9.Text = StringVault.GetString(56910);
                    // FreeTestForm.label12 uses 57178, the same key as InjectorTestForm.tabPage1
                    // above. Changing that key's stored text changes both controls in GR.
                    FreeTestForm.label12.Text = StringVault.GetString(57178);
                    FreeTestForm.radio_ricircolo.Text = StringVault.GetString(56926);
                    ReportsForm.tabPage_inj.Text = StringVault.GetString(56935);
                    ReportsForm.tabPage_pompa.Text = StringVault.GetString(56954);
                    fip.label1.Text = StringVault.GetString(56972);
                    fip.label2.Text = StringVault.GetString(56983);
                    formlimit.labela.Text = StringVault.GetString(51165);
                    // GR stores its own warning text from key 55558 into the field.
                    ticket_exp_warn = StringVault.GetString(55558);
					break;
			}
            // The sensor checks run after the switch whatever LINGUA holds, including when no case
            // matched, so these captions follow the flags and not the language. Only true is ever
            // written. A false flag leaves the captions at their current Visible value, so this
            // method never hides a caption that was already visible.
            if (SENSORE_PRESSIONE_POMPA_INTERNA)
            {
                // captionLabel51 and captionLabel52 are revealed together, tied only to
                // SENSORE_PRESSIONE_POMPA_INTERNA. With this flag true and
                // SENSORE_PRESSIONE_POMPA_INPUT false, exactly these two become visible and
                // captionLabel49 and captionLabel50 keep their current state.
                captionLabel51.Visible = true;
                captionLabel52.Visible = true;
            }
            // This check is independent of the one above. With both flags true, all four captions,
            // 49 to 52, end up visible after a single call.
            if (SENSORE_PRESSIONE_POMPA_INPUT)
            {
                // captionLabel50 and captionLabel49 are revealed together, tied only to
                // SENSORE_PRESSIONE_POMPA_INPUT. Their Text is not set anywhere in this method, so
                // they keep whatever text they already carry in every language.
                captionLabel50.Visible = true;
                captionLabel49.Visible = true;
            }
		}
	}
}
