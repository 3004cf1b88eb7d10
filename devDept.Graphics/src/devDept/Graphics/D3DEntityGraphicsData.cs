namespace devDept.Graphics
{
    /// <summary>
    /// Graphics data of the Direct3D render context for an entity.
    /// </summary>
    public class D3DEntityGraphicsData : EntityGraphicsData
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::EntityRenderBuffer RenderBuffer;

        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="D3DEntityGraphicsData"/> class.
        /// </summary>
        public D3DEntityGraphicsData() { }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="D3DEntityGraphicsData"/> class.
        /// </summary>
        /// <param name="parent">An object implementing the <see cref="IParentEntity"/> interface (Solid, Mesh, Viewport, Block, etc).</param>
        public D3DEntityGraphicsData(object parent) : base(parent) { }

        /// <summary>
        /// Releases all resources used by the EntityGraphicsData.
        /// </summary>
        public override void Dispose() 
        {
            if (RenderBuffer != null)
            {
                RenderBuffer.Dispose();
                // Clearing the field makes a second Dispose do nothing and makes IsValid report
                // false until a new buffer is assigned.
                RenderBuffer = null;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Draws the given part of the buffer.
        /// </summary>
        /// <param name="context">The render context.</param>
        /// <param name="part">The part to draw.</param>
        public override void DrawBuffer(RenderContextBase context, int part)
        {
            // A buffer that was never created, or was released by Dispose, is reported through the
            // render context, so the context passed in must be a RenderContext.
            if (RenderBuffer == null)
                ((RenderContext)context).ThrowEntityNotCompiledError(this);

            RenderBuffer.Draw(context, part);
        }

        /// <summary>
        /// Draws the buffer, optionally moving to the next part.
        /// </summary>
        /// <param name="context">The render context.</param>
        /// <param name="nextPart">Whether to draw the next part.</param>
        public override void DrawBuffer(RenderContextBase context, bool nextPart)
        {
            // Same check as the part overload: no buffer is reported through the RenderContext.
            if (RenderBuffer == null)
                ((RenderContext)context).ThrowEntityNotCompiledError(this);

            RenderBuffer.Draw(context, nextPart);
        }

        /// <summary>
        /// Returns true if the buffer has been created.
        /// </summary>
        public override bool IsValid()
        {
            // Compiled means only that a buffer exists; after Dispose this returns false.
            return RenderBuffer != null;
        }
        #endregion
    }
}
