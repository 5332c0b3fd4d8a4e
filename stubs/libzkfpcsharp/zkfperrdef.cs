// Stand-in for the fingerprint reader SDK's result codes: only the success code FingerReader reads.
namespace libzkfpcsharp
{
    public class zkfperrdef
    {
        public const int ZKFP_ERR_OK = 0;
    }
}
