/// <summary>
/// Orders entities by looking up each one's color through the layer collection, then passing both
/// entities and both colors to the base class's CompareByOpacity.
/// </summary>
internal sealed class EntityDepthComparer : EntityComparerBase
{
    public EntityDepthComparer(devDept.Geometry.Point3D viewPoint, devDept.Eyeshot.LayerKeyedCollection layers, devDept.Eyeshot.MaterialKeyedCollection materials) : base(viewPoint, layers, materials)
    {
    }

    public override int Compare(devDept.Eyeshot.Entities.Entity x, devDept.Eyeshot.Entities.Entity y)
    {
        // Only the layer collection goes to GetColor, with null for the other two arguments, so
        // the materials given to the constructor play no part in this lookup.
        System.Drawing.Color colorX = x.GetColor(null, layers, null);
        System.Drawing.Color colorY = y.GetColor(null, layers, null);
        return CompareByOpacity(x, y, colorX, colorY);
    }
}
