using System;

namespace ZALVOTRA
{
    /// <summary>
    /// Licence options (file rm.lgk2).
    /// </summary>
    public class DataOption
    {
        public string ID_options { get; set; }
        public string id_opt2 { get; set; }
        public string id_opt9 { get; set; }
        public DateTime DataExpC4I { get; set; }
    }
}
