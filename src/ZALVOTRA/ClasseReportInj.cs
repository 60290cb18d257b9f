/*
 * Exposes header text, customer details, a localized label and twenty columns of test results for
 * one injector as read-only string properties. Except for the address field set in the
 * constructor, every getter reads static data on Form1 at the moment it is called, so the object
 * keeps no copy of that data. The static InjectorIndex chooses which injector's codes, serial and
 * test cells all getters return, and it is shared by every instance. Set it before reading the
 * properties and keep it unchanged until all reads for that injector are done, or values from two
 * injectors get mixed.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace ZALVOTRA
{
    public class ClasseReportInj
    
    
    {
        #region campi_sempre_presenti
        /// <summary>
        /// Set once by the constructor and not refreshed: a later change to the Form1 address, city
        /// or state is not seen by an instance already built, unlike the getters below, which read
        /// Form1 on every call.
        /// </summary>
        public String indirizzo;

        public ClasseReportInj()
        {

            // Joins the three parts with bare commas and no spaces; parts A, B and C give "A,B,C",
            // and a null part is concatenated as empty text, giving e.g. "A,,C".
            indirizzo = Form1.INDIRIZZO + "," + Form1.CITTA + "," + Form1.STATO ;
        
        
        }
        public String LOGOPATH
        {

            get { return "file://" + Application.StartupPath + "\\logo.bmp"; }

        }

        public String DATI_SOFTWARE
        {

            // Passed through from Form1 on every read, with no formatting.
            get { return Form1.INTESTAZIONE; }
        
        
        }
        public String DATI_PARAMETRI
        {


            // Four labeled lines, one per calibration volume, joined by "\n" with no trailing
            // newline; a null release value leaves only its label on that line.
            get { return "Bosch Calib.Volume: " + Form1.RELEASE_BOSCH + "\n" + "Delphi Calib.Volume: " + Form1.RELEASE_DELPHI + "\n" + "Denso Calib.Volume: " + Form1.RELEASE_DENSO + "\n" + "Siemens Calib.Volume: " + Form1.RELEASE_SIEMENS; }

        }
        public String INJ_CURRENT
        {

            // Shows the current InjectorIndex as text, e.g. "1" with the starting value, so it
            // names the same entry the other injector getters read.
            get { return InjectorIndex.ToString();  }
        }

        /// <summary>
        /// The three customer getters pass Form1 values straight through, with no formatting and no
        /// handling of null.
        /// </summary>
        public String clienteNAME
        {
            get
            {
                return Form1.CLIENTENAME;
            
            }
        
        }
        public String clienteADDRESS
        {
            get
            {
                return Form1.CLIENTEADDRESS;

            }

        }

        public String clienteTEL
        {
            get
            {
                return Form1.CLIENTETEL;

            }

        }

        public String scritta_valori_misura
        {

            get {

                // Exact, case-sensitive match on Form1.LINGUA; any other value, such as null or
                // "English", falls to the default and yields the same label as ITALIANO.
                switch (Form1.LINGUA)
                {

                    case "ITALIANO": return "VALORI MISURA";

                    case "ENGLISH": return "MEASUREMENT VALUES";

                    case "FRANCAIS": return "VALEURS A MESURER";

                    case "SPANISH": return "MEDICION VALORES";

                    case "RUSSIAN": return "VALEURS A MESURER";

                    default: return "VALORI MISURA";


                }            
            
            }
        }


     
        
        
        public String inj_vecchiocodice

        {
            get
            {
                // Reads the entry at InjectorIndex; the new-code and serial getters use the same
                // index, so all three describe one injector only if the index is not changed
                // between reads.
                return Form1.OLD_CODICE[InjectorIndex]; ;
            }


        }

        public String inj_nuovocodice

        {
            get
            {
                // Same index as the old code above, taken from a separate Form1 collection.
                return Form1.NEW_CODICE[InjectorIndex]; 
            }


        }


    
        public String inj_seriale

        {
            get
            {
                // Reads the Serial member of the datiiniettore entry at InjectorIndex, so the
                // serial matches the codes above for the same index.
                return Form1.datiiniettore[InjectorIndex].Serial; 
            }


        }    
 
        /// <summary>
        /// Each block of five getters reads one cell of the two-dimensional Form1.datatest: row
        /// InjectorIndex, column given by the number after inj1_, here 1. The inj1 prefix does not
        /// fix the row; with InjectorIndex = 3 this returns datatest[3, 1].nometest.
        /// </summary>
        public string inj1_1_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 1].nometest;
            }
        }
        /// <summary>
        /// Same row and column as the name above, so the name, nominal values, test values, result
        /// and coding of one test come from one cell.
        /// </summary>
        public string inj1_1_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 1].valori_nominali;
            }
        }
        public string inj1_1_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 1].valori_test;
            }
        }
        /// <summary>
        /// Result field of the same cell; no formatting or translation is applied.
        /// </summary>
        public string inj1_1_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 1].esito;
            }
        }
        public string inj1_1_codifica
        {
            get
            {
                // Last of the five fields per cell; the next block repeats them for the next
                // column.
                return Form1.datatest[InjectorIndex, 1].codifica;
            }
        }
    
    
       /// <summary>
       /// Column 2; the blocks differ only in this column number, from 1 to 20 in order, and no
       /// getter reads column 0.
       /// </summary>
       public string inj1_2_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 2].nometest;
            }
        }
        public string inj1_2_valorinominali
        {
            get
            {
                // Nominal values for column 2, paired with the measured values read just below
                // from the same cell.
                return Form1.datatest[InjectorIndex, 2].valori_nominali;
            }
        }
        public string inj1_2_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 2].valori_test;
            }
        }
        public string inj1_2_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 2].esito;
            }
        }
        public string inj1_2_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 2].codifica;
            }
        }    

        
        /// <summary>
        /// Column 3: with the default InjectorIndex of 1, these read datatest[1, 3].
        /// </summary>
        public string inj1_3_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 3].nometest;
            }
        }
        public string inj1_3_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 3].valori_nominali;
            }
        }
        public string inj1_3_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 3].valori_test;
            }
        }
        public string inj1_3_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 3].esito;
            }
        }
        public string inj1_3_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 3].codifica;
            }
        }

        
        /// <summary>
        /// Column 4; changing InjectorIndex to 2 moves this whole block to datatest[2, 4] at the
        /// next read, since nothing is cached.
        /// </summary>
        public string inj1_4_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 4].nometest;
            }
        }
        public string inj1_4_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 4].valori_nominali;
            }
        }
        public string inj1_4_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 4].valori_test;
            }
        }
        public string inj1_4_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 4].esito;
            }
        }
        public string inj1_4_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 4].codifica;
            }
        }

        /// <summary>
        /// Column 5; the getters add no range check, so InjectorIndex must be a valid row of
        /// datatest when they are read.
        /// </summary>
        public string inj1_5_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 5].nometest;
            }
        }
        public string inj1_5_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 5].valori_nominali;
            }
        }
        public string inj1_5_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 5].valori_test;
            }
        }
        public string inj1_5_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 5].esito;
            }
        }
        public string inj1_5_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 5].codifica;
            }
        }
    
    
       /// <summary>
       /// Column 6, read exactly like column 1 with only the column number changed.
       /// </summary>
       public string inj1_6_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 6].nometest;
            }
        }
        public string inj1_6_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 6].valori_nominali;
            }
        }
        public string inj1_6_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 6].valori_test;
            }
        }
        public string inj1_6_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 6].esito;
            }
        }
        public string inj1_6_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 6].codifica;
            }
        }    

        
        /// <summary>
        /// Column 7; the five fields of this test come from the same row and column pair.
        /// </summary>
        public string inj1_7_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 7].nometest;
            }
        }
        public string inj1_7_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 7].valori_nominali;
            }
        }
        public string inj1_7_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 7].valori_test;
            }
        }
        public string inj1_7_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 7].esito;
            }
        }
        public string inj1_7_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 7].codifica;
            }
        }

        
        /// <summary>
        /// Column 8; as with every block, a new InjectorIndex takes effect on the next get, not at
        /// construction.
        /// </summary>
        public string inj1_8_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 8].nometest;
            }
        }
        public string inj1_8_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 8].valori_nominali;
            }
        }
        public string inj1_8_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 8].valori_test;
            }
        }
        public string inj1_8_esito
        {
            get
            {
                // Result of test 8 for the current injector, as stored in the cell.
                return Form1.datatest[InjectorIndex, 8].esito;
            }
        }
        public string inj1_8_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 8].codifica;
            }
        }

       /// <summary>
       /// Column 9; with InjectorIndex = 2, inj1_9_valoritest below returns datatest[2,
       /// 9].valori_test.
       /// </summary>
       public string inj1_9_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 9].nometest;
            }
        }
        public string inj1_9_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 9].valori_nominali;
            }
        }
        public string inj1_9_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 9].valori_test;
            }
        }
        public string inj1_9_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 9].esito;
            }
        }
        public string inj1_9_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 9].codifica;
            }
        }    

        
        /// <summary>
        /// Column 10, the midpoint of the twenty columns this class exposes per injector.
        /// </summary>
        public string inj1_10_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 10].nometest;
            }
        }
        public string inj1_10_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 10].valori_nominali;
            }
        }
        public string inj1_10_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 10].valori_test;
            }
        }
        public string inj1_10_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 10].esito;
            }
        }
        public string inj1_10_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 10].codifica;
            }
        }

        /// <summary>
        /// Column 11; the five getters return the stored strings as they are, with no default for
        /// an empty test slot.
        /// </summary>
        public string inj1_11_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 11].nometest;
            }
        }
        public string inj1_11_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 11].valori_nominali;
            }
        }
        public string inj1_11_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 11].valori_test;
            }
        }
        public string inj1_11_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 11].esito;
            }
        }
        public string inj1_11_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 11].codifica;
            }
        }
    
    
       /// <summary>
       /// Column 12, same row as every other block for a given InjectorIndex.
       /// </summary>
       public string inj1_12_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 12].nometest;
            }
        }
        public string inj1_12_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 12].valori_nominali;
            }
        }
        public string inj1_12_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 12].valori_test;
            }
        }
        public string inj1_12_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 12].esito;
            }
        }
        public string inj1_12_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 12].codifica;
            }
        }    

        
        /// <summary>
        /// Column 13; like the other blocks, these getters are read-only and never write back to
        /// datatest.
        /// </summary>
        public string inj1_13_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 13].nometest;
            }
        }
        public string inj1_13_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 13].valori_nominali;
            }
        }
        public string inj1_13_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 13].valori_test;
            }
        }
        public string inj1_13_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 13].esito;
            }
        }
        public string inj1_13_codifica
        {
            get
            {
                // Coding field of column 13; like every field here it is returned as stored.
                return Form1.datatest[InjectorIndex, 13].codifica;
            }
        }

        
        /// <summary>
        /// Column 14; with InjectorIndex = 5, inj1_14_esito returns datatest[5, 14].esito.
        /// </summary>
        public string inj1_14_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 14].nometest;
            }
        }
        public string inj1_14_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 14].valori_nominali;
            }
        }
        public string inj1_14_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 14].valori_test;
            }
        }
        public string inj1_14_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 14].esito;
            }
        }
        public string inj1_14_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 14].codifica;
            }
        }

        /// <summary>
        /// Column 15; the row is read at call time, so two reads with different InjectorIndex
        /// values return different injectors' cells.
        /// </summary>
        public string inj1_15_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 15].nometest;
            }
        }
        public string inj1_15_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 15].valori_nominali;
            }
        }
        public string inj1_15_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 15].valori_test;
            }
        }
        public string inj1_15_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 15].esito;
            }
        }
        public string inj1_15_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 15].codifica;
            }
        }
    
    
        /// <summary>
        /// Column 16, read the same way as the earlier blocks.
        /// </summary>
        public string inj1_16_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 16].nometest;
            }
        }
        public string inj1_16_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 16].valori_nominali;
            }
        }
        public string inj1_16_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 16].valori_test;
            }
        }
        public string inj1_16_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 16].esito;
            }
        }
        public string inj1_16_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 16].codifica;
            }
        }

        /// <summary>
        /// Column 17; these five getters describe one test of the injector chosen by InjectorIndex.
        /// </summary>
        public string inj1_17_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 17].nometest;
            }
        }
        public string inj1_17_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 17].valori_nominali;
            }
        }
        public string inj1_17_valoritest
        {
            get
            {
                // Measured values of column 17, read from the same cell as its nominal values
                // above.
                return Form1.datatest[InjectorIndex, 17].valori_test;
            }
        }
        public string inj1_17_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 17].esito;
            }
        }
        public string inj1_17_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 17].codifica;
            }
        }

        
        /// <summary>
        /// Column 18; nominal and measured values come back as stored strings, not numbers, so no
        /// parsing or rounding happens here.
        /// </summary>
        public string inj1_18_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 18].nometest;
            }
        }
        public string inj1_18_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 18].valori_nominali;
            }
        }
        public string inj1_18_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 18].valori_test;
            }
        }
        public string inj1_18_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 18].esito;
            }
        }
        public string inj1_18_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 18].codifica;
            }
        }

       /// <summary>
       /// Column 19, the next to last column read by this class.
       /// </summary>
       public string inj1_19_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 19].nometest;
            }
        }
        public string inj1_19_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 19].valori_nominali;
            }
        }
        public string inj1_19_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 19].valori_test;
            }
        }
        public string inj1_19_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 19].esito;
            }
        }
        public string inj1_19_codifica
        {
            get
            {
                return Form1.datatest[InjectorIndex, 19].codifica;
            }
        }    

        
        /// <summary>
        /// Column 20 is the highest index read here, so datatest needs at least 21 columns,
        /// counting the unused column 0, for every getter to work.
        /// </summary>
        public string inj1_20_nometest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 20].nometest;
            }
        }
        public string inj1_20_valorinominali
        {
            get
            {
                return Form1.datatest[InjectorIndex, 20].valori_nominali;
            }
        }
        public string inj1_20_valoritest
        {
            get
            {
                return Form1.datatest[InjectorIndex, 20].valori_test;
            }
        }
        public string inj1_20_esito
        {
            get
            {
                return Form1.datatest[InjectorIndex, 20].esito;
            }
        }
        public string inj1_20_codifica
        {
            get
            {
                // Last test getter; together with columns 1 to 19 this gives one hundred test
                // properties, five per column.
                return Form1.datatest[InjectorIndex, 20].codifica;
            }
        }

        #endregion


        /// <summary>
        /// Static and public, so one value serves every instance and any code can change it; it
        /// starts at 1, and every injector-specific getter above reads it when called. Set it to 2,
        /// then read inj_seriale and inj1_1_esito, and both describe entry 2.
        /// </summary>
        public static int InjectorIndex = 1;
 }


}
