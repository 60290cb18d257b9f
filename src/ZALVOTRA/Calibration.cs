using System;
using System.IO;
namespace ZALVOTRA {
    /// <summary>
    /// Clase con las variables de calibración
    /// </summary>
    public class Calibration {
        public string machine { get; set; }
        public string serial { get; set; }
        public string Language { get; set; }
        public int ZeroTemperature { get; set; }
        public float ktemp { get; set; }
        public float cyl_diam { get; set; }
        public int min_temp_test { get; set; }
        public float offeset_press { get; set; }
        public float koeff_press { get; set; }


        /// <summary>
        /// Guarda la Clase con las variables de calibración
        /// </summary>
        /// <param name="data">Objeto a guardar</param>
        /// <returns>True si guarda correctamente</returns>
        public bool Save(Calibration data) {
            // Saves the argument, not this instance. Any failure, including a missing datos
            // folder, returns false instead of throwing.
            var ret = true;
            try {
                var objectSerialized = Util.SerializeObject(data);
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "datos\\calibracion.dat", objectSerialized);
            }
            catch (Exception) { ret = false; }
            return ret;
        }

        /// <summary>
        /// Obtiene la Clase con las variables de calibración
        /// </summary>
        /// <returns>Objeto Calibracion</returns>
        public Calibration GetData() {
            var calibration = new Calibration();
            var archivo = AppDomain.CurrentDomain.BaseDirectory + "datos\\calibracion.dat";
            // Applies only to the default; a loaded file replaces the whole object, machine
            // included.
            calibration.machine = "DURÓMETRO";
            // A missing or unreadable file returns the default object; the error is logged, not
            // thrown.
            if (File.Exists(archivo)) {
                try {
                    calibration = (Calibration)Util.DeserializeFileObject<Calibration>(archivo);
                }
                catch (Exception e) {
                    AppLog.LogError("Error al Parsear el Objeto Calibration, mensaje: " + e.Message);
                }
            }
            return calibration;
        }
    }
}
