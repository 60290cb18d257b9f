/*
 * Adds process-wide static state to the partial form: one boolean flag and three path strings.
 */
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZALVOTRA
{
    public partial class FormTestIniettore
	{
		public static bool RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;

        /// <summary>
        /// These three paths start null until assigned.
        /// </summary>
        public static string pathTrg;
        public static string pathCal;
        public static string pathPending;
      }
}
