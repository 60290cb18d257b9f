// Stand-in for a lookup table that is not in the repository; its values are not decoded.
// Every lookup returns its own key (README, "Hidden values").
namespace ZALVOTRA
{
    public partial class Identity
    {
        public static int ComputeCode(int key) { return key; }
    }
}
