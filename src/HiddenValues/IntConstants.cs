// Stand-in for a lookup table that is not in the repository; its values are not decoded.
// Every lookup returns its own key (README, "Hidden values").
public static class IntConstants
{
    public static int cvd(int key) { return key; }

    public static int GetInt(int key) { return key; }

    public static int GetValue(int key) { return key; }

    public static int Get(int key) { return key; }

    public static double GetDouble(int key) { return key; }

    public static float dfi(int key) { return key; }

    public static double dfj(int key) { return key; }
}
