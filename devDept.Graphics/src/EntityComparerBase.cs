using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

/// <summary>
/// Holds what entities are ordered by: the view point, the layers and the materials.
/// </summary>
internal abstract class EntityComparerBase : IComparer<Entity>
{
    protected readonly Point3D viewPoint;
    /// <summary>The layers an entity's colour is resolved through.</summary>
    protected readonly LayerKeyedCollection layers;
    protected readonly MaterialKeyedCollection materials;

    protected EntityComparerBase(Point3D viewPoint, LayerKeyedCollection layers, MaterialKeyedCollection materials)
    {
        this.viewPoint = viewPoint;
        this.layers = layers;
        this.materials = materials;
    }

    public abstract int Compare(Entity x, Entity y);

    /// <summary>
    /// Opaque entities come before translucent ones, the more opaque first, so that those behind
    /// show through.
    /// </summary>
    protected int CompareByOpacity(Entity x, Entity y, Color colorX, Color colorY)
    {
        return colorY.A.CompareTo(colorX.A);
    }
}
