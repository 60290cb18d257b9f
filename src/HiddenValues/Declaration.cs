// Stand-in for named values whose table is not in the repository; they are not decoded.
// Each named string member holds its own name (README, "Hidden values").
// The numeric members have no name to hold: they hold 1, the neutral factor, not the hidden value.
public static class Declaration
{
    public static readonly string System_Int32_ToString = nameof(System_Int32_ToString);
    public static readonly string PULSE_TIME_FORMAT = nameof(PULSE_TIME_FORMAT);
    public static readonly float FLOWDIVISOR_BASE = 1;
    public static readonly float delphi_TCORRECTION_PER_PERCENT = 1;
    public static readonly float delphi_CORRECTION_MS_CONSTANT = 1;
    public static readonly float delphi_HOLDTIMECORRECTION_TO_US = 1;
}
