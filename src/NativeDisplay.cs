using System;
using System.Runtime.InteropServices;


internal class NativeDisplay {
    [DllImport("user32.dll")]
    public static extern int EnumDisplaySettings(String devName, int iModeNum, ref DEVMODE1 devMode);
    [DllImport("user32.dll")]
    public static extern int ChangeDisplaySettings(ref DEVMODE1 devMode, int flags);
    /// <summary>
    /// Passed as iModeNum to read the mode in use instead of a numbered one.
    /// </summary>
    public const int EnumCurrentSettings = -1;
    public const int ChangeUpdateRegistry = 0x01;
    public const int ChangeTestOnly = 2;
    public const int ChangeSuccessful = 0;
    public const int ChangeRestart = 1;
    public const int ChangeFailed = -1;

}
