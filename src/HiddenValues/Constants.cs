// Stand-in for named values whose table is not in the repository; they are not decoded.
// Each named string member holds its own name (README, "Hidden values").
public static class Constants
{
    public static readonly char[] SEMICOLON = nameof(SEMICOLON).ToCharArray();
}
