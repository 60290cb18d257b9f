/*
 * Nests a struct in the form that pairs a test's name with its integer number.
 */
namespace ZALVOTRA
{
    using log4net;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class FormTestPompa : Form
    {
        // Nested Types
        
        public struct PROGRAMMA_DI_TEST
        {
            /// <summary>
            /// Null until assigned, because a default struct leaves string fields null.
            /// </summary>
            public string nome_test;
            public int numero_test;
        }
    }
}
