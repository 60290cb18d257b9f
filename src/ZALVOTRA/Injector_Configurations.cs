namespace ZALVOTRA
{
    /// <summary>
    /// Configuration code of the injector position sent to the board (Form1.INJCNF).
    /// </summary>
    public enum Injector_Configurations
    {
        INJ1,
        INJ2,
        INJ3,
        INJ4,
        INJ5,
        INJ6,
        INJNONE
    }
}
