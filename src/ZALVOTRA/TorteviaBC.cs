// Stand-in for a named value whose table is not in the repository; it is not decoded.
// The named string member holds its own name (README, "Hidden values").
namespace ZALVOTRA
{
    public static class TorteviaBC
    {
        public static readonly string CRYPT_NSERIE = nameof(CRYPT_NSERIE);
    }
}
