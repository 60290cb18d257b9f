// Stand-in for FTD2XX_NET (the FTDI D2XX USB driver wrapper), a device that can't be had here.
// Only what src/ZALVOTRA/Form1.RefreshTimer.cs calls: GetDeviceList, OpenByIndex, GetCOMPort, Close and
// FT_DEVICE_INFO_NODE.Description (return codes are not read). The devices come from the
// environment variable ZALVOTRA_FTDI_DEVICES, "description=COMPORT;description=COMPORT"
// (e.g. "USB SERIAL=/dev/pts/3"); unset or empty, there are none.
using System;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public class FT_DEVICE_INFO_NODE
        {
            public string Description;
            internal string ComPort;
        }

        private readonly FT_DEVICE_INFO_NODE[] devices;
        private FT_DEVICE_INFO_NODE opened;

        public FTDI()
        {
            string setting = Environment.GetEnvironmentVariable("ZALVOTRA_FTDI_DEVICES") ?? "";
            string[] entries = setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            devices = new FT_DEVICE_INFO_NODE[entries.Length];
            for (int i = 0; i < entries.Length; i++)
            {
                string[] pair = entries[i].Split(new[] { '=' }, 2);
                devices[i] = new FT_DEVICE_INFO_NODE { Description = pair[0], ComPort = pair.Length > 1 ? pair[1] : "" };
            }
        }

        // Fills the list from index 0, as far as it has room; the rest stay null.
        public void GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            for (int i = 0; i < devicelist.Length && i < devices.Length; i++)
                devicelist[i] = devices[i];
        }

        public void OpenByIndex(uint index)
        {
            opened = devices[index];
        }

        public void GetCOMPort(out string ComPortName)
        {
            ComPortName = opened.ComPort;
        }

        public void Close()
        {
            opened = null;
        }
    }
}
