// Stand-in for named values whose table is not in the repository; they are not decoded.
// Each named string member holds its own name (README, "Hidden values").
public static class Costanti
{
    public static readonly string BOSCH = nameof(BOSCH);
    public static readonly string T_DENSO = nameof(T_DENSO);
    public static readonly string TT_CRI2 = nameof(TT_CRI2);
    public static readonly string TT_CRI3 = nameof(TT_CRI3);
}
