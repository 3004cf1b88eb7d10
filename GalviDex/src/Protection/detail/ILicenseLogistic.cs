/*
 * A generic licence that also gives its number of sites.
 */
namespace GalviDex.Protection.detail
{
    public interface ILicenseLogistic : ILicenseGeneric
    {
        int Sites { get; }
    }
}
