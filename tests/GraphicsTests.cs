/*
 * Tests small graphics-side helpers by building each object directly and checking its results. The
 * dispatcher test collects what its handlers and its log write into Sink lists, and the last test
 * reads static field data through reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using Xunit;

namespace GalviDex.Tests
{
    public class GraphicsTests
    {
        /// <summary>
        /// Keeps every written text in order for later comparison.
        /// </summary>
        private sealed class Sink : ILogSink
        {
            public readonly List<string> Lines = new List<string>();
            public void Write(string text) { Lines.Add(text); }
        }

        private static readonly int[] FieldData = { 11, 22, 33, 44, 55, 66, 77, 88, 99 };

        [Fact]
        public void BitReaderReadsFieldsMostSignificantBitFirstAcrossBytes()
        {
            // 0xB3 0x5C is 1011 0011 0101 1100: three bits 101, then seven bits 1001101 crossing
            // into the second byte, then six bits 011100; all 16 are used, so one more throws.
            var reader = new BitReader(new byte[] { 0xB3, 0x5C });
            Assert.Equal(0b101, reader.ReadBits(3));
            Assert.Equal(0b1001101, reader.ReadBits(7));
            Assert.Equal(0b011100, reader.ReadBits(6));
            Assert.Throws<InvalidOperationException>(() => reader.ReadBits(1));
            Assert.Throws<ArgumentNullException>(() => new BitReader(null));
        }

        [Fact]
        public void ImmutableBytesCopiesInAndOutAndRejectsBadArguments()
        {
            var source = new byte[] { 1, 2, 3, 4, 5 };
            var bytes = new ImmutableBytes(source);
            // Changing the source and a returned copy must leave the stored bytes as they were, so
            // copying happens both in and out.
            source[0] = 9;
            var copy = bytes.GetBytes();
            copy[1] = 9;
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, bytes.GetBytes());
            Assert.Equal(new byte[] { 3, 4 }, new ImmutableBytes(source, 2, 2).GetBytes());
            // Offset 5 with count 0 is allowed at the end of a 5-byte array; offset 6, or offset 2
            // with count 4, reaches past it.
            Assert.Empty(new ImmutableBytes(source, 5, 0).GetBytes());
            Assert.Throws<ArgumentNullException>(() => new ImmutableBytes(null));
            Assert.Throws<ArgumentNullException>(() => new ImmutableBytes(null, 0, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ImmutableBytes(source, 6, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ImmutableBytes(source, 2, 4));
        }

        /// <summary>
        /// Every message gets a MessageType pair; a Trace pair is added only when a trace key is
        /// given.
        /// </summary>
        private static Message Msg(ContextKey type, string text, ContextKey trace = null)
        {
            var values = new List<KeyValuePair<ContextKey, ContextKey>> { new KeyValuePair<ContextKey, ContextKey>(ContextKey.MessageType, type) };
            if (trace != null)
                values.Add(new KeyValuePair<ContextKey, ContextKey>(ContextKey.Trace, trace));
            return new Message(text, values.ToArray());
        }

        [Fact]
        public void DispatcherHandsEachMessageTypeToItsHandlerAndTraces()
        {
            var log = new Sink();
            var output = new Sink();
            var shutdown = new ShutdownHandler();
            var dispatcher = new MessageDispatcher(log, new TextHandler(output), new ErrorHandler(output), shutdown, new PingHandler());

            // With trace Off or absent nothing is logged; errors are written with an Error:
            // prefix, and a ping answers Pong.
            Assert.Equal(DispatchResult.Handled, dispatcher.Dispatch(Msg(ContextKey.Text, "hello", ContextKey.Off)));
            Assert.Equal(DispatchResult.Error, dispatcher.Dispatch(Msg(ContextKey.Error, "broken")));
            Assert.Equal(DispatchResult.Pong, dispatcher.Dispatch(Msg(ContextKey.Ping, null)));
            Assert.Equal(new[] { "hello", "Error: broken" }, output.Lines);
            Assert.Empty(log.Lines);

            // A close with trace On writes exactly one log line and sets ShutdownRequested.
            Assert.Equal(DispatchResult.Shutdown, dispatcher.Dispatch(Msg(ContextKey.Close, null, new ContextKey("On"))));
            Assert.True(shutdown.ShutdownRequested);
            Assert.Single(log.Lines);

            Assert.Throws<NotImplementedException>(() => dispatcher.Dispatch(Msg(ContextKey.Trace, null)));
        }

        [Fact]
        public void DepthComparerPutsOpaqueEntitiesBeforeTranslucentOnes()
        {
            // glass is opaque red itself but sits on a layer with alpha 80; smoke has alpha 160 of
            // its own; steel is opaque.
            var layers = new LayerKeyedCollection { { "glass", Color.FromArgb(80, Color.Blue) } };
            var glass = new Entity { Color = Color.Red, LayerName = "glass" };
            var smoke = new Entity { Color = Color.FromArgb(160, Color.Gray) };
            var steel = new Entity { Color = Color.Silver };
            var ordered = new List<Entity> { glass, smoke, steel };
            ordered.Sort(new EntityDepthComparer(new Point3D(0, 0, 10), layers, new MaterialKeyedCollection()));
            // Opaque steel comes first and glass last, so glass counts as translucent through its
            // layer's colour.
            Assert.Equal(new[] { steel, smoke, glass }, ordered);
        }

        [Fact]
        public void D3DGraphicsDataDrawsItsCompiledBufferUntilDisposed()
        {
            var buffer = new EntityRenderBuffer(3);
            var data = new D3DEntityGraphicsData("solid") { RenderBuffer = buffer };
            var context = new RenderContext();

            Assert.True(data.IsValid());
            // Drawing part 2 records 2, and the bool overload records part 0.
            data.DrawBuffer(context, 2);
            Assert.Equal(2, buffer.LastDrawnPart);
            data.DrawBuffer(context, true);
            Assert.Equal(0, buffer.LastDrawnPart);

            // Dispose must dispose the buffer too and leave the data invalid, after which both
            // DrawBuffer overloads throw.
            data.Dispose();
            Assert.True(buffer.IsDisposed);
            Assert.False(data.IsValid());
            Assert.Throws<InvalidOperationException>(() => data.DrawBuffer(context, 1));
            Assert.Throws<InvalidOperationException>(() => data.DrawBuffer(context, true));
        }

        [Fact]
        public void ValueTypesCompareAndHashByTheirValues()
        {
            Assert.True(new IntPoint(1, 2) == new IntPoint(1, 2));
            Assert.NotEqual(new IntPoint(1, 2), new IntPoint(2, 1));
            // Swapped coordinates must give unequal points and different hashes, and a string
            // never equals a point.
            Assert.NotEqual(new IntPoint(1, 2).GetHashCode(), new IntPoint(2, 1).GetHashCode());
            Assert.False(new IntPoint(1, 2).Equals("1,2"));
            Assert.Equal("-393600623", new IntPoint(1, 2).ToString());

            // BoolFlag converts from bool implicitly and back by cast; a boxed bool is not equal
            // to it, and true hashes to 1.
            BoolFlag on = true;
            Assert.True(on == new BoolFlag(true));
            Assert.False(on.Equals((object)true));
            Assert.Equal(1, on.GetHashCode());
            Assert.False((bool)new BoolFlag(false));
        }

        [Fact]
        public void PoolsAreMadeOnceWithTheirSize()
        {
            var table = new SlotTable();
            // Each pool holds 1025 slots and hands back the same array on every call.
            Assert.Equal(1025, table.GetBlocks().Length);
            Assert.Same(table.GetBlocks(), table.GetBlocks());
            var frame = new SpectrumFrame();
            Assert.Equal(1025, frame.GetBins().Length);
            Assert.Same(frame.GetBins(), frame.GetBins());
        }

        [Fact]
        public void ExceptionsKeepTheirDetailAndCause()
        {
            var detail = new ErrorDetail();
            var cause = new InvalidOperationException();
            // ItemException keeps the detail it was given, null when none was;
            // CustomOperationException passes its cause on as InnerException.
            Assert.Same(detail, new ItemException("failed", detail, cause).GetItem());
            Assert.Null(new ItemException("failed").GetItem());
            Assert.Same(cause, new CustomOperationException("failed", cause).InnerException);
        }

        [Fact]
        public void ArrayInitializerFillsAnArrayFromAFieldsData()
        {
            // FieldData's nine ints take 36 bytes, so the test searches that type's static fields
            // whose type name ends in =36 and expects one to fill the array with exactly
            // FieldData's values.
            var holder = typeof(GraphicsTests).Assembly.GetTypes().Single(t => t.Name == "<PrivateImplementationDetails>");
            var fields = holder.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType.Name.EndsWith("=36"));
            Assert.Contains(fields, f =>
            {
                var array = new int[9];
                ArrayInitializer.InitializeFromField(array, f.FieldHandle);
                return array.SequenceEqual(FieldData);
            });
        }
    }
}
