// Stand-in for a lookup table that is not in the repository; its values are not decoded.
// Every lookup returns its own key (README, "Hidden values").
public static class StringVault
{
    public static string GetString(int key) { return key.ToString(); }
}
