/*
 * Reads and checks a locally stored license for this application and ties it to the current
 * computer. Three files in the application folder are Base64-decoded, decrypted with RabCrypto
 * under one of two keys and deserialized; when the first key fails the other is tried, gated for
 * two of the files by a fallback flag that the constructor derives from a built-in cutoff and the
 * write time of traverser.sera. GetMachineId builds the hardware identifier that license and
 * activation records must match. GetRemainingDays and LoadLicense publish the license code,
 * machine id and expiry through static properties that IsActivated later reads, so one of them
 * must run before IsActivated.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using CryptoLib;
using System.IO;
using System.Net;
using ZALVOTRA;

using System.Collections;

using System.Management;
using System.Windows.Forms;

class LicenseValidator2
{

    #region "Variables"

    /// <summary>
    /// Fallback key for the license and option files, but the first key tried for the injector
    /// list.
    /// </summary>
    private string firstKey;
    /// <summary>
    /// First key tried for the license and option files, and the second one for the injector list.
    /// </summary>
    private string secondKey;
    /// <summary>
    /// Cutoff read only by the constructor to decide fallbackEnabled.
    /// </summary>
    private DateTime expirationDate;
    /// <summary>
    /// When false, LoadLicense, LoadOptions and GetRemainingDays make no second attempt with
    /// firstKey after the first decryption throws; LoadInjectorList ignores this flag.
    /// </summary>
    private bool fallbackEnabled;
    /// <summary>
    /// Every decryption in this class uses element 0 of this array; the other entries are not read
    /// here.
    /// </summary>
    private RSAxParameters.RSAxHashAlgorithm[] hashAlgorithms;
    /// <summary>
    /// Static, so a value published by one instance is seen by every instance; IsActivated compares
    /// it with the stored activation's SerialNumber.
    /// </summary>
    private static string licenseCode;
    private static string machineId;
    private static DateTime licenseExpiration;

    #endregion

    #region "Property"

    public static string LicenseCode 
    {
        get { return licenseCode; }
        set { licenseCode = value; } 
    }    

    public static string MachineId
    {
        get { return machineId; }
        set { machineId = value; }
    }

    public static DateTime LicenseExpiration
    {
        get { return licenseExpiration; }
        set { licenseExpiration = value; }
    }
    #endregion

    #region "Init"
    public LicenseValidator2() 
    {
        firstKey = "<LICENSE_KEY_1>";
        secondKey = "<LICENSE_KEY_2>";
        fallbackEnabled = true;
        this.hashAlgorithms = new RSAxParameters.RSAxHashAlgorithm[] { RSAxParameters.RSAxHashAlgorithm.MD5, RSAxParameters.RSAxHashAlgorithm.SHA1, RSAxParameters.RSAxHashAlgorithm.SHA256, RSAxParameters.RSAxHashAlgorithm.SHA384, RSAxParameters.RSAxHashAlgorithm.SHA512 };
        // Convert.ToDateTime parses with the current culture, so this text needs a culture that
        // reads the day before the month.
        this.expirationDate = Convert.ToDateTime("30/5/2019");

        TimeSpan sisaTimeSpan = expirationDate - System.DateTime.Today;
        // TimeSpan.Days truncates toward zero, so this holds only once today is at least two full
        // days past the cutoff; one day past gives -1 and leaves the fallback on.
        if (sisaTimeSpan.Days < -1)
        {
            this.fallbackEnabled = false;

            string fileFullname = AppDomain.CurrentDomain.BaseDirectory + "traverser.sera";
            // If traverser.sera does not exist, File.GetLastWriteTime returns a fixed time far in
            // the past, so the span below is large and the fallback is switched back on.
            DateTime versionSera = System.IO.File.GetLastWriteTime(fileFullname);
            expirationDate = Convert.ToDateTime("30/5/2019");
            sisaTimeSpan = expirationDate - versionSera;
            // Re-enables the fallback when the file was last written at least two days before the
            // cutoff; UpdateLastExecution rewrites this file and so moves that time forward.
            if (sisaTimeSpan.Days > 1)
            {
                this.fallbackEnabled = true;
            }
        }
    }

    /// <summary>
    /// Method membaca file DataLicense, jika Error mencoba membaca dengan decrypt option yang lain.
    /// </summary>
    public DataLicense LoadLicense()
    {
        // Stays null when the file is missing, or when the first attempt fails with the fallback
        // off, because that exception is swallowed.
        DataLicense lic = null;
        string SaveFilePath = AppDomain.CurrentDomain.BaseDirectory + "rm.lgk";
        if (File.Exists(SaveFilePath))
        {
            string s = System.IO.File.ReadAllText(SaveFilePath);
            try
            {
                byte[] decBuff = new RabCrypto(secondKey, 16)
                {
                    RSAxHashAlgorithm = hashAlgorithms[0]
                }.Decrypt(Convert.FromBase64String(s), false, false);

                // MachineId is published here without comparing it to the record's id;
                // GetRemainingDays performs that check.
                MachineId = GetMachineId();

                lic = (DataLicense)Util.DeserializeObject<DataLicense>(System.Text.Encoding.UTF8.GetString(decBuff));

                // A null result from DeserializeObject makes lic.Code throw, which sends control
                // to the fallback branch.
                LicenseCode = lic.Code;
            }
            catch (Exception ex)
            {
                // An exception from this second attempt is not caught and reaches the caller.
                if (fallbackEnabled)
                {
                    byte[] arrEncFile2 = System.Convert.FromBase64String(s);
                    byte[] decBuff = new RabCrypto(firstKey, 16)
                    {
                        RSAxHashAlgorithm = hashAlgorithms[0]
                    }.Decrypt(arrEncFile2, false, false);

                    MachineId = GetMachineId();

                    lic = (DataLicense)Util.DeserializeObject<DataLicense>(System.Text.Encoding.UTF8.GetString(decBuff));
                    LicenseCode = lic.Code;
                }
            }
        }

        return lic;
    }
        
    /// <summary>
    /// Method untuk membaca file DataOption
    /// </summary>
    public DataOption LoadOptions()
    {
        // Same two-key scheme as LoadLicense, reading rm.lgk2 and touching no static state.
        DataOption lic = null;
        string SaveFilePath = AppDomain.CurrentDomain.BaseDirectory + "rm.lgk2";
        if (File.Exists(SaveFilePath))
        {
            string s = System.IO.File.ReadAllText(SaveFilePath);
            try
            {
                byte[] decBuff = new RabCrypto(secondKey, 16)
                {
                    RSAxHashAlgorithm = hashAlgorithms[0]
                }.Decrypt(Convert.FromBase64String(s), false, false);

                lic = (DataOption)Util.DeserializeObject<DataOption>(System.Text.Encoding.UTF8.GetString(decBuff));
            }
            catch (Exception ex)
            {
                // With the fallback off, a failed first attempt returns null; a failure in this
                // retry propagates.
                if (fallbackEnabled)
                {
                    byte[] decBuff = new RabCrypto(firstKey, 16)
                    {
                        RSAxHashAlgorithm = hashAlgorithms[0]
                    }.Decrypt(Convert.FromBase64String(s), false, false);

                    lic = (DataOption)Util.DeserializeObject<DataOption>(System.Text.Encoding.UTF8.GetString(decBuff));
                }                                
            }
        }

        return lic;
    }


    /// <summary>
    /// Method untuk membaca file InjectorList
    /// </summary>
    public InjectorList LoadInjectorList()
    {
        // Starts as an empty list, so a missing file yields an empty list rather than null.
        InjectorList lic = new InjectorList();
        string SaveFilePath = AppDomain.CurrentDomain.BaseDirectory + "rm.lgk3";
        if (File.Exists(SaveFilePath))
        {
            string s = System.IO.File.ReadAllText(SaveFilePath);
            try
            {
                // Key order is the reverse of the other loaders: firstKey first, then secondKey.
                byte[] decBuff = new RabCrypto(firstKey, 16)
                {
                    RSAxHashAlgorithm = hashAlgorithms[0]
                }.Decrypt(Convert.FromBase64String(s), false, false);

                lic = (InjectorList)Util.DeserializeObject<InjectorList>(System.Text.Encoding.UTF8.GetString(decBuff));
            }
            catch (Exception ex)
            {
                // This retry runs regardless of fallbackEnabled, and any exception from it
                // propagates.
                byte[] decBuff = new RabCrypto(secondKey, 16)
                {
                    RSAxHashAlgorithm = hashAlgorithms[0]
                }.Decrypt(Convert.FromBase64String(s), false, false);

                lic = (InjectorList)Util.DeserializeObject<InjectorList>(System.Text.Encoding.UTF8.GetString(decBuff));
            }
        }

        return lic;
    }

	#endregion

    public bool IsEnabled()
    {
        return true;
    }

    /// <summary>
    /// Method untuk mengecek file DataLicense.
    /// </summary>
    public int GetRemainingDays() {

        // Result codes: -1 means no usable license for this machine, 0 means expired, and a
        // positive value is the days left, with 1 also standing for a license ending today.
        int statusLisence = -1;

        DataLicense lisence = null;
        string fileFullName = System.AppDomain.CurrentDomain.BaseDirectory + "rm.lgk";
        if (System.IO.File.Exists(fileFullName))
        {
            string isi = System.IO.File.ReadAllText(fileFullName);
            try
            {
                byte[] decBuff = new RabCrypto(secondKey, 16)
                {
                    RSAxHashAlgorithm = hashAlgorithms[0]
                }.Decrypt(Convert.FromBase64String(isi), false, false);

                lisence = (DataLicense)Util.DeserializeObject<DataLicense>(System.Text.Encoding.UTF8.GetString(decBuff));

                string currentMAC = GetMachineId();

                // The record must carry the same identifier GetMachineId computes now; the static
                // properties are updated only on a match.
                if (currentMAC == lisence.id)
                {
                    LicenseCode = lisence.Code;

                    LicenseExpiration = lisence.ExipedDateLic;

                    MachineId = currentMAC;

                    if (lisence.ExipedDateLic > System.DateTime.Today)
                    {
                        // Example: an expiry ten days after today gives 10; an expiry later today,
                        // after midnight, also lands here and gives 0.
                        var total_span = lisence.ExipedDateLic - System.DateTime.Today;
                        statusLisence = total_span.Days;
                    }
                    else
                    {
                        var total_span = lisence.ExipedDateLic - System.DateTime.Today;
                        // Days truncates toward zero, so an expiry at today's midnight or within
                        // the last 24 hours gives 0 and is reported as ending today with 1, while
                        // yesterday at midnight gives -1 and counts as expired.
                        statusLisence = total_span.Days;
                        if (statusLisence == 0)
                        {
                            statusLisence = 1;
                            System.Windows.Forms.MessageBox.Show("Lisensi anda berakhir hari ini. Segera hubungi Distributor/Developer Anda", "Datasafe Lisensi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Lisensi telah kadaluarsa/kedaluwarsa! Segera hubungi Distributor/Developer Anda", "Datasafe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            statusLisence = 0;
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Lisensi anda tidak cocok dengan komputer ini", "Datasafe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Logs both identifiers so a mismatch can be compared afterwards.
                    ZALVOTRA.Form1.PrintLog("SHBA=" + currentMAC + "-" + lisence.id);
                    statusLisence = -1;
                }
            }
            catch (System.Exception ex) 
            {
                // With the fallback off, the result stays -1 and no message is shown.
                if (this.fallbackEnabled)
                {
                    try
                    {
                        // Repeats the same checks with firstKey; unlike in LoadLicense, a failure
                        // here is caught, reported and yields -1.
                        byte[] decBuff = new RabCrypto(firstKey, 16)
                        {
                            RSAxHashAlgorithm = hashAlgorithms[0]
                        }.Decrypt(Convert.FromBase64String(isi), false, false);


                        DataLicense isLisence = (DataLicense)Util.DeserializeObject<DataLicense>(System.Text.Encoding.UTF8.GetString(decBuff));

                        string currentMAC = GetMachineId();

                        if (currentMAC == isLisence.id)
                        {
                            LicenseExpiration = isLisence.ExipedDateLic;

                            MachineId = currentMAC;

                            LicenseCode = isLisence.Code;

                            if (isLisence.ExipedDateLic > System.DateTime.Today)
                            {
                                var total_span = isLisence.ExipedDateLic - System.DateTime.Today;
                                statusLisence = total_span.Days;
                            }
                            else
                            {
                                var total_span = isLisence.ExipedDateLic - System.DateTime.Today;
                                statusLisence = total_span.Days;
                                if (statusLisence == 0)
                                {
                                    statusLisence = 1;
                                    System.Windows.Forms.MessageBox.Show("Lisensi anda berakhir hari ini. Segera hubungi Distributor/Developer Anda", "Datasafe Lisensi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("Lisensi telah kadaluarsa/kedaluwarsa! Segera hubungi Distributor/Developer Anda", "Datasafe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    statusLisence = 0;
                                }
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Lisensi anda tidak cocok dengan komputer ini", "Datasafe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ZALVOTRA.Form1.PrintLog("SHBA=" + currentMAC + "-" + isLisence.id);
                            statusLisence = -1;
                        }
                    }
                    catch (System.Exception ex1)
                    {
                        System.Windows.Forms.MessageBox.Show("License tidak valid. Aplikasi akan ditutup. Segera hubungi support@licensing.example", "Datasafe", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        statusLisence = -1;
                    }
                }
            }

        }
        else
        {
            // Shows the current machine identifier so the user can ask for a license that matches
            // it.
            System.Windows.Forms.MessageBox.Show("Lisensi pada komputer anda tidak tersedia. Silahkan masukkan lisensi yang sesuai dengan komputer anda.\nAnda dapat menghubungi support@licensing.example untuk mendapatkannya. \n\nKode mesin anda adalah:\n" + GetMachineId(), "Datasafe", MessageBoxButtons.OK, MessageBoxIcon.Error);

            statusLisence = -1;
        }

        return statusLisence;
    }

    public string GetMachineId()
    {
        StringHolder objADandMAC = default(StringHolder);
        int iCounter1 = default(int), iCounter2 = default(int);

        string sSerialNumber = "";
        string sMACAddress = "";

        //===============================
        //# Get Hard Disk serial number #
        //===============================
        try
        {
            // Each instance overwrites sSerialNumber, so the last physical medium listed wins; a
            // null serial makes ToString throw and selects the fixed fallback value.
            ManagementClass mc = new ManagementClass("Win32_PhysicalMedia");

            foreach(ManagementObject mo in mc.GetInstances())
            {
                sSerialNumber = mo.Properties["serialNumber"].Value.ToString().ToUpper();
            }
        }
        catch
        {
            sSerialNumber = "19970114";
        }
        //================================
        //# Get Network Interface(s) Info #
        //================================
        ArrayList MyAdapterArray = new ArrayList();
        // Stores each adapter's name and connection label in query order; only the label is read
        // below.
        ManagementObjectSearcher an = new ManagementObjectSearcher("SELECT * from Win32_NetworkAdapter");
        foreach (ManagementObject oDescendent in an.Get())
        {
            objADandMAC = new StringHolder();

            objADandMAC.SecondText = Convert.ToString(oDescendent["NetConnectionID"]);
            objADandMAC.FirstText = oDescendent["Name"].ToString();

            MyAdapterArray.Add(objADandMAC);
        }

        //mengisi/mencocokkan MACAddress. yang di saat awal bermasalah.
        ManagementObjectSearcher ijk = new ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration WHERE IPEnabled = TRUE");

        int iAdapter = 0;
        // Configurations are paired with adapters by position, not by a shared key, and iAdapter
        // stops the lookup once there are more configurations than adapters.
        foreach (ManagementObject oDescendent in ijk.Get())
        {
            if (iAdapter < MyAdapterArray.Count)
            {
                objADandMAC = (StringHolder)MyAdapterArray[iAdapter];

                // Configurations paired with an adapter labelled Local Area Connection are
                // skipped; among the rest, the last non-null MAC wins.
                if (objADandMAC.SecondText != "Local Area Connection")
                {
                    if (oDescendent["MACAddress"] == null)
                    {
                        objADandMAC.ThirdText = "N/A";
                    }
                    else
                    {
                        sMACAddress = oDescendent["MACAddress"].ToString();
                    }
                }
            }

            iAdapter += 1;
        }

        // The returned identifier is 20 characters: the first 10 of the upper-cased disk serial,
        // padded with '*', then the last 10 of the MAC. For example, serial WD-ABC becomes
        // WD-ABC****, and a 17-character colon-separated MAC keeps its final 10 characters.
        sMACAddress = sMACAddress.ToUpper();

        //##################################################
        //# Remove any blank spaces from the above values. #
        //##################################################
        sMACAddress = sMACAddress.Trim();

        // Pads short values with '*' to 10 characters so the Substring on the return line stays in
        // range; an empty MAC becomes ten asterisks.
        if (sMACAddress.Length < 10)
        {
            iCounter1 = 10 - sMACAddress.Length;

            iCounter2 = 0;

            while (iCounter2 < iCounter1)
            {
                sMACAddress += "*";
                iCounter2 += 1;
            }
        }

        //############################################################
        //# Concatenate the HD value with the Network Adapter value, #
        //# then return the concatenated string to the caller.       #
        //############################################################
        return sSerialNumber.PadRight(10, '*').Substring(0, 10) + sMACAddress.Substring(sMACAddress.Length - 10, 10);              
    }

    /// <summary>
    /// Returns the Caption of the last operating system instance WMI reports, or an empty string if
    /// the query fails.
    /// </summary>
    public string GetSystemSerial()
    {
        string hasil = "";

        try
        {
            ManagementObjectSearcher mc = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");

            foreach (ManagementObject mo in mc.Get())
            {
                hasil = mo["Caption"].ToString();
            }

            return hasil;
        }
        catch (Exception ex)
        {
            return hasil;
        }
    }

    public string Reverse(string inputString)
    {
        // Reverses the character order with LINQ; a null input throws.
        return new string(inputString.Reverse().ToArray());
    }

    /// <summary>
    /// Returns true once a stream to the fixed address opens; any exception, such as a timeout or
    /// an HTTP error status, gives false.
    /// </summary>
    public bool HasInternetConnection()
    {
        try
        {                                
            string urladd = "https://www.google.com";
            using (WebClient wc = new WebClient())
            {
                using (System.IO.Stream stream = wc.OpenRead(urladd))
                {
                    return true;
                }
            }
        }
        catch
        {
            return false;
        }
    }

    public bool CanPingServer()
    {
        Ping pingsender = new Ping();
        byte[] buffer = new byte[0];
        PingOptions pingOptions = new PingOptions();

        try
        {
            // Sends an empty-payload echo with a 2000 ms timeout; only a Success status counts,
            // and name-resolution or network exceptions give false.
            PingReply reply = pingsender.Send("www.google.com", 2000, buffer, pingOptions);
            if (reply != null)
                return (reply.Status == IPStatus.Success);
            else
                return false;
        }
        catch (Exception ex)
        {
            return false;
        }
    }


    /// <summary>
    /// Method untuk melakukan mekanisme registrasi dan juga memvalidasi tanggal untuk memastikan license masih berlaku.
    /// </summary>
    public bool IsActivated(bool createNew, string serviceName)
    {
        // Needs LicenseCode set beforehand by LoadLicense or GetRemainingDays, because it must
        // equal the stored SerialNumber, which SaveActivation fills from the name passed in.
        bool hasil = false;
        string SaveFileName = AppDomain.CurrentDomain.BaseDirectory + "min.out";

        if (System.IO.File.Exists(SaveFileName))
        {                        
            try
            {
                // SaveActivation writes this file after passing the serialized text through
                // CryptoHelper.rd.
                DataActivation activation = (DataActivation)Util.DeserializeObject<DataActivation>(CryptoHelper.re(System.IO.File.ReadAllText(SaveFileName)));

                if (GetMachineId() == activation.id)
                {
                    if (LicenseCode == activation.SerialNumber)
                    {
                        DateTime sekarang = DateTime.Now;

                        TimeSpan selisih = sekarang - activation.date_activation;
                        // Both stored times must not lie in the future; because Days truncates, a
                        // time up to just under 24 hours ahead still gives 0 and passes.
                        if (selisih.Days >= 0)
                        {
                            selisih = sekarang - activation.last_execution;
                            if (selisih.Days >= 0)
                            {
                                hasil = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A new record is written only when reading or parsing fails; a readable record
                // that does not match returns false and is not replaced.
                if (createNew)
                {
                    hasil = SaveActivation(serviceName);
                }
            }

            return hasil;
        }

        // With no activation file, one is created only when the caller asks for it.
        if (createNew)
        {
            hasil = SaveActivation(serviceName);
        }

        return hasil;
    }

    public bool SaveActivation(string serverName)
    {
        bool hasil = false;

        DateTime now = Util.GetFastestNISTDate();

        // A fetched time in the year 1980 is treated as no usable time, and the method returns
        // false without writing anything.
        if (now.Year == 1980)
        {
            return hasil;
        }

        // serverName is stored as SerialNumber, and both dates start at the same fetched time.
        string isi = Util.SerializeObject(new DataActivation()
        {
            SerialNumber = serverName,
            id = GetMachineId(),
            date_activation = now,
            last_execution = now
        });

        isi = CryptoHelper.rd(isi);

        // Overwrites any existing min.out.
        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "min.out", isi);

        hasil = true;
        return hasil;
    }

    public bool UpdateLastExecution()
    {
        bool hasil = false;

        // Rewrites traverser.sera with last_execution set to the local clock, which also moves the
        // file write time that the constructor compares with its cutoff; a missing file returns
        // false, and decode or parse errors propagate.
        string fileFullname = AppDomain.CurrentDomain.BaseDirectory + "traverser.sera";
        if (System.IO.File.Exists(fileFullname))
        {
            DataActivation act = (DataActivation)Util.DeserializeObject<DataActivation>(CryptoHelper.re(System.IO.File.ReadAllText(fileFullname)));

            DateTime sekarang = System.DateTime.Now;

            act.last_execution = sekarang;

            string isi = Util.SerializeObject(act);
            isi = CryptoHelper.rd(isi);

            System.IO.File.WriteAllText(fileFullname, isi);

            hasil = true;
        }

        return hasil;
    }
}
