/*
 * A generic licence that also exposes an integer product code.
 */
namespace GalviDex.Protection.detail
{
    internal interface ILicenseCodeMeter : ILicenseGeneric
    {
        int ProductCode { get; }
    }
}
