namespace ZALVOTRA
{
    /// <summary>
    /// Three texts read together from one WMI entry (adapter or disk).
    /// </summary>
    public class StringHolder
    {
        public string FirstText, SecondText, ThirdText;
    }
}
