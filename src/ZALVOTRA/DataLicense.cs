using System;

namespace ZALVOTRA
{
    /// <summary>
    /// Machine licence (file rm.lgk): licence and coder serials with their expiry dates.
    /// </summary>
    public class DataLicense
    {
        public string Code { get; set; }
        public string id { get; set; }
        public string CoderSN { get; set; }
        public string IICcoderSN { get; set; }
        public string QRcoderSN { get; set; }
        public string RFUcoderSN { get; set; }
        public DateTime ExipedDateLic { get; set; }
        public DateTime DateLockProgram { get; set; }
        public DateTime ExiredDateCoder { get; set; }
        public DateTime ExiredDateIICCoder { get; set; }
        public DateTime ExiredDateIQACoder { get; set; }
        public DateTime ExiredDateISACoder { get; set; }
        public DateTime ExiredDateQRCoder { get; set; }
        public DateTime ExiredDateRFUCoder { get; set; }
        public int num_parameter { get; set; }
    }
}
