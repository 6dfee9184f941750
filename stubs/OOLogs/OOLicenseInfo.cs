// Stand-in for the OOLogs licence library, which these machines cannot have. It holds no licence
// and checks none: IsValid is always false, so nothing behind a licence check is passed.
namespace OOLogs
{
    public class OOLicenseInfo
    {
        public OOLicenseInfo(string licenseFile)
        {
        }

        public bool IsValid => false;

        public string USID => "";

        public string SoftKey => "";
    }
}
