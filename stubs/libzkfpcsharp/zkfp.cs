// Stand-in for the fingerprint reader SDK's zkfp class: only the result code FingerReader reads.
namespace libzkfpcsharp
{
    public class zkfp
    {
        public const int ZKFP_ERR_OK = zkfperrdef.ZKFP_ERR_OK;
    }
}
