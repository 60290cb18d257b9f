namespace ZALVOTRA
{
    // Imported by Form1.cs with "using static"; none of its members is used.
    public static class VERSIONAMENTO_FIRMWARE
    {
    }
}
