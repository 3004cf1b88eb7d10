namespace GalviDex.ISOPartDataProxy
{
    public abstract class PartDataInternal
    {
        /// <summary>
        /// How far the class derives below PartDataInternal: 1 for a direct subclass. The most
        /// derived matching class is the most specific.
        /// </summary>
        protected int InheritanceLevel
        {
            get
            {
                int level = 0;
                for (var type = GetType(); type != typeof(PartDataInternal); type = type.BaseType)
                    level++;
                return level;
            }
        }
    }
}
