using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using log4net;

namespace ZALVOTRA
{
    public class CalibrationPoint
    {
        public double Measured;
        public double Programmed;

        public CalibrationPoint(double X, double Y)
        {
            Measured = X;
            Programmed = Y;
        }
        public CalibrationPoint()
        {
        }
    }

    /// <summary>
    /// InterpolationTable is kept sorted by Measured. Execute and AddPoint rely on that order for
    /// BinarySearch.
    /// </summary>
    public class CalibrationTable
    {
        // classe per il confronto dei punti per l'ordinamento
        private class ComparePoints : IComparer<CalibrationPoint>
        {
            /// <summary>
            /// Only Measured is compared, so two points with equal Measured count as the same key
            /// whatever their Programmed.
            /// </summary>
            public int Compare(CalibrationPoint P1, CalibrationPoint P2)
            {
                return (P1.Measured.CompareTo(P2.Measured));
            }
        }

        List<CalibrationPoint> InterpolationTable;

        public CalibrationTable()
        {
            InterpolationTable = new List<CalibrationPoint>();
        }

        #region Aggiungi rimuovi punto
        /// <summary>
        /// Aggiunge il punto di taratura alla tabella, il punto con chiave esistente non viene aggiunto
        /// </summary>
        public void AddPoint(CalibrationPoint cp)
        {

            // When no match is found, BinarySearch returns the complement of the insertion index.
            // Inserting at ~index keeps the list sorted. A point whose Measured already exists is
            // ignored and the old one kept.
            int index = InterpolationTable.BinarySearch(cp, new ComparePoints());

            if (index >= 0) return;

            InterpolationTable.Insert((~index), cp);
        }
        
        /// <summary>
        /// Rimuove il punto di taratura
        /// </summary>
        public void RemovePoint(CalibrationPoint cp)
        {
          // CalibrationPoint does not override Equals, so only this exact instance is removed, not
          // another point with the same values.
          InterpolationTable.Remove(cp);
        } 
        
        /// <summary>
        /// Pulisce la tabella del calibration correction
        /// </summary>
        public void RemoveAllPoints()
        {
            InterpolationTable.Clear();
        }

        /// <summary>
        /// Legge ordine per ordinr di Measured
        /// </summary>
        public IEnumerator GetPointsEnumerator()
        {
            return InterpolationTable.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Funzione di esecuzione della interpolazione
        /// </summary>
        /// <param name="Px"> Punto da interpolare</param>
        /// <returns> valore interpolato </returns>
        

        public double Execute(double Px)
        {
            // With fewer than two points there is no line to draw, so the input is returned
            // unchanged.
            if (InterpolationTable.Count < 2)
               { return Px; }

            // Programmed is a placeholder here because the comparer looks only at Measured.
            CalibrationPoint CP = new CalibrationPoint(Px,-1.0);

            double Rx;

            Int32 index = InterpolationTable.BinarySearch(CP, new ComparePoints());

            if  (index >= 0)
                {
                //abbiamo corrispondenza specifica tra punto misurato e corrispondente valore programmato
                Rx = InterpolationTable[index].Programmed;
                }
            else
                {
                
                index = ~index;
                
                // Clamping the index makes values outside the table extrapolate along the first or
                // last segment. With points (10,20) and (20,40), Px=25 gives 20 + 15*20/10 = 50.
                if (index == InterpolationTable.Count)
                    { index -= 1; }         // oltre l'ultimo punto,
                
                if (index == 0)
                    { index += 1; }         // prima del primo punto,
                
                // valore programmato del punto inferiore a misurato
                double Yp = InterpolationTable[index - 1].Programmed;
                
                // valore misurato del punto inferiore a Px
                double Xm = InterpolationTable[index - 1].Measured;
                
                // valore programmato punto di taratura superiore a Px
                double Ys = InterpolationTable[index].Programmed;
                
                // valore misurato punto di taratura superiore a misurato
                double Xs = InterpolationTable[index].Measured;

                // With points (10,20) and (20,40), Px=15 gives 20 + 5*20/10 = 30.
                Rx = Yp +  (Px - Xm) * (Ys - Yp) / (Xs - Xm);   // dalla retta tra i precedenti due punti
             }


            // A negative result is returned as 0.
            return (Rx < 0) ? 0 : Rx;

        }
        #region Carica - salva file
        // caricamento valori in tabella
        public void LoadTable(System.IO.FileInfo FileWithTheTable)
        {
            XmlSerializer serializer = new XmlSerializer(InterpolationTable.GetType());
            
            // The table is emptied before reading. If deserialization throws, the table stays
            // empty.
            InterpolationTable.Clear();

            using (StreamReader reader = new StreamReader(FileWithTheTable.FullName))
            {

                InterpolationTable = (List<CalibrationPoint>)serializer.Deserialize(reader.BaseStream);
            }

            // The file order is not trusted, so the list is sorted here. Duplicate Measured values
            // in the file are kept.
            InterpolationTable.Sort(new ComparePoints());
        }

        /// <summary>
        /// Looks in RPO_Tables under the application folder first and falls back to
        /// defaultRPO_Tables. Errors are logged, not thrown.
        /// </summary>
        public void LoadTable(string filename)
        {

            try
            {
            string OutputPath = AppDomain.CurrentDomain.BaseDirectory;
            string filters = OutputPath + "RPO_Tables\\" + filename;
            System.IO.FileInfo FI;
            if (System.IO.File.Exists(filters) == true)
            {
                FI = new System.IO.FileInfo(filters);
            }
            else
            {
                FI = new System.IO.FileInfo(OutputPath + "defaultRPO_Tables\\" + filename);
            }
            
            
            Form1.PrintLog("path RPO: " + FI.FullName);
            LoadTable(FI);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger("Zalvotra").Error("LoadTable ERR: " + ex.Message);
            }
        }
        /// <summary>
        /// Reads SpeedTuning.xml from the application folder. If the file is missing, this is
        /// logged and the current table is left as it is.
        /// </summary>
        public void LoadSpeedTable()
        {
            try
            {
                string OutputPath = AppDomain.CurrentDomain.BaseDirectory;
                string filters = OutputPath + "SpeedTuning.xml";
                if (File.Exists(filters) == true)
                {
                    FileInfo FI = new System.IO.FileInfo(filters);
                    LoadTable(FI);
                }
                else
                {
                    LogManager.GetLogger("Zalvotra").Error("LoadSpeedTable() SpeedTuning.xml inesistente");
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger("Zalvotra").Error("LoadTable ERR: " + ex.Message);
            }
        }

        public void SaveTable(System.IO.FileInfo FileWithTheTable)
        {
            XmlSerializer serializer = new XmlSerializer(InterpolationTable.GetType());
            

            using (StreamWriter writer = new StreamWriter(FileWithTheTable.FullName))
            {

                // The file is overwritten and written in the table's current, sorted order.
                serializer.Serialize(writer.BaseStream, InterpolationTable);
            }
        }
        #endregion
    }

}
