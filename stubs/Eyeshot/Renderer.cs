// Stand-in for Eyeshot's Direct3D renderer (a renderer is not rebuilt): plain types that record
// what is drawn, so the code runs.
using System;

namespace devDept.Graphics
{
    public abstract class EntityGraphicsData : IDisposable
    {
        protected EntityGraphicsData()
        {
        }

        protected EntityGraphicsData(object parent)
        {
            Parent = parent;
        }

        public object Parent { get; }

        public abstract void Dispose();

        public abstract void DrawBuffer(RenderContextBase context, int part);

        public abstract void DrawBuffer(RenderContextBase context, bool nextPart);

        public abstract bool IsValid();
    }

    public abstract class RenderContextBase
    {
    }

    public class RenderContext : RenderContextBase
    {
        public void ThrowEntityNotCompiledError(EntityGraphicsData data)
        {
            throw new InvalidOperationException("Entity not compiled: " + data.Parent);
        }
    }
}

/// <summary>
/// An entity's compiled buffer: its parts, the part last drawn.
/// </summary>
public class EntityRenderBuffer : IDisposable
{
    public EntityRenderBuffer(int parts)
    {
        Parts = parts;
    }

    public int Parts { get; }

    public int LastDrawnPart { get; private set; } = -1;

    public bool IsDisposed { get; private set; }

    public void Draw(devDept.Graphics.RenderContextBase context, int part)
    {
        LastDrawnPart = part;
    }

    public void Draw(devDept.Graphics.RenderContextBase context, bool nextPart)
    {
        Draw(context, nextPart ? (LastDrawnPart + 1) % Parts : Math.Max(LastDrawnPart, 0));
    }

    public void Dispose()
    {
        IsDisposed = true;
    }
}
