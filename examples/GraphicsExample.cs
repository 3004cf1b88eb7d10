/*
 * Drives a D3DEntityGraphicsData over a three-part buffer through one draw cycle. It draws part 1,
 * then the next part, then disposes the data and prints the buffer's state. Finally it draws once
 * more and expects an InvalidOperationException.
 */
using System;
using devDept.Graphics;

namespace Examples
{
    /// <summary>
    /// Draws an entity's compiled buffer through D3DEntityGraphicsData and the renderer's stand-in.
    /// </summary>
    internal static class GraphicsExample
    {
        public static void Run()
        {
            var buffer = new EntityRenderBuffer(3);
            var data = new D3DEntityGraphicsData("end mill solid") { RenderBuffer = buffer };
            var context = new RenderContext();
            data.DrawBuffer(context, 1);
            Console.WriteLine("drew part " + buffer.LastDrawnPart + " of " + buffer.Parts);
            // EntityRenderBuffer picks the next part as (last + 1) % Parts, here (1 + 1) % 3 = 2;
            // after part 2 it would wrap to 0.
            data.DrawBuffer(context, true);
            Console.WriteLine("drew next part " + buffer.LastDrawnPart);
            data.Dispose();
            Console.WriteLine("disposed: buffer released " + buffer.IsDisposed + ", valid " + data.IsValid());
            try
            {
                data.DrawBuffer(context, 0);
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("drawing again: " + e.Message);
            }
        }
    }
}
