// Stand-in for the Eyeshot CAD model (a CAD system is not rebuilt): plain types that let the code
// run.
using System.Collections.Generic;
using System.Drawing;

namespace devDept.Geometry
{
    public class Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X, Y, Z;
    }
}

namespace devDept.Eyeshot
{
    /// <summary>Layer colours by layer name.</summary>
    public class LayerKeyedCollection : Dictionary<string, Color>
    {
    }

    public class MaterialKeyedCollection : Dictionary<string, Color>
    {
    }
}

namespace devDept.Eyeshot.Control
{
    /// <summary>The viewport control's namespace.</summary>
    public class Viewport
    {
    }
}

namespace devDept.Eyeshot.Entities
{
    public class Entity
    {
        public Color Color;
        public string LayerName;

        /// <summary>The entity's colour, or its layer's where the layers hold it.</summary>
        public Color GetColor(object viewport, LayerKeyedCollection layers, object block)
        {
            return layers != null && LayerName != null && layers.TryGetValue(LayerName, out var color) ? color : Color;
        }
    }
}
