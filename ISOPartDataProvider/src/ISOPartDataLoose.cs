/*
 * Generic part data whose override replaces the throw flag passed to every GetData property read.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ISOPartDataLoose : ISOPartDataGeneric
    {
        protected override bool throwIfGetDataFails
        {
            get { return GetType().IsInstanceOfType(typeof(ISOPartDataLoose)); }
        }
    }
}
