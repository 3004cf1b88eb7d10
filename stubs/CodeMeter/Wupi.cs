// Stand-in for the CodeMeter runtime's licence calls (WupiEngine). A licence server can't be had
// here, so every licence is refused and every query fails (-1).
namespace WupiEngine
{
    public enum QueryInfoOption
    {
        ProductCode,
        LicenseType,
        Quantity,
        LicensingModel,
        ControllerId,
        TimeRunning,
        ReleaseDate,
        ExpireDate,
        DeliveryDate,
        UpdateExpireDate,
        SupportExpires,
        UpgradeExpireDate,
    }

    public enum LicenseType
    {
    }

    public static class Wupi
    {
        public static bool CheckLicense(int productCode) { return false; }

        public static bool FreeLicense(int productCode) { return false; }

        public static int QueryInfo(int productCode, QueryInfoOption option) { return -1; }
    }
}
