/*
 * A generic licence that also tells whether it is a module.
 */
namespace GalviDex.Protection.detail
{
    public interface ILicenseCNCArchive : ILicenseGeneric
    {
        bool IsModule { get; }
    }
}
