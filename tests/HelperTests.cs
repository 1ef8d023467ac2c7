/*
 * Tests the helper extensions and classes: marshalling onto a control's thread, byte comparison,
 * whitespace replacement, type conversion, enum descriptions, the two queues, and copying,
 * resizing and removal in arrays. Parallel test runs are turned off for the whole assembly, so the
 * window tests and the console redirection in other classes never overlap. Flat turns a 2D array
 * into a row-by-row 1D array, so expected values can be written as flat lists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
    [Fact]
    public void InvokeIfRequired_RunsOnTheOwnerThread()
    {
        var control = new Control();
        // Creating the handle here ties the control to the test thread, so the worker's calls must
        // be marshalled back to it.
        var handle = control.Handle;
        int owner = Thread.CurrentThread.ManagedThreadId, actionThread = 0, funcThread = 0;
        var worker = new Thread(() =>
        {
            control.InvokeIfRequired(c => { actionThread = Thread.CurrentThread.ManagedThreadId; });
            funcThread = control.InvokeIfRequired(c => Thread.CurrentThread.ManagedThreadId);
        });
        worker.Start();
        // Pumping messages while waiting lets the worker's marshalled calls run on this thread; a
        // plain Join would block them.
        while (!worker.Join(10))
            Application.DoEvents();
        Assert.Equal(owner, actionThread);
        Assert.Equal(owner, funcThread);
        // On the owner thread the function runs directly and its value is still returned.
        Assert.Equal(owner, control.InvokeIfRequired(c => Thread.CurrentThread.ManagedThreadId));

        control.Dispose();
        // Once the control is disposed, the result is the default value, IntPtr.Zero.
        Assert.Equal(IntPtr.Zero, control.InvokeIfRequired(c => c.Handle));
    }

    [Fact]
    public void SequenceEqual_ComparesByContent()
    {
        var a = new byte[] { 1, 2, 255 };
        Assert.True(a.SequenceEqual(new byte[] { 1, 2, 255 }));
        Assert.False(a.SequenceEqual(new byte[] { 1, 2, 254 }));
        Assert.False(a.SequenceEqual(new byte[] { 1, 2 }));
        // A shorter array is unequal, and null gives false rather than an exception.
        Assert.False(a.SequenceEqual(null));
    }

    [Fact]
    public void ReplaceWhitespace_ReplacesEachRun()
    {
        // Space, tab, space and CR, LF, space each form one run and become a single underscore.
        Assert.Equal("a_b_c", "a \t b\r\n c".ReplaceWhitespace("_"));
    }

    [Fact]
    public void ChangeType_ConvertsAndGivesDefaultForNull()
    {
        Assert.Equal(42, "42".ChangeType<int>());
        // Null converts to default(int), which is 0.
        Assert.Equal(0, ((object)null).ChangeType<int>());
    }

    enum Port
    {
        /// <summary>
        /// With None = 1, no member has value 0, so the (Port)0 fallback below differs from every
        /// member.
        /// </summary>
        None = 1,
        [Description("Serial port")] Serial,
        [Description("Network socket")] Net
    }

    [Fact]
    public void zEnumHelper_MapsDescriptions()
    {
        Assert.Equal("Network socket", zEnumHelper<Port>.GetDescription(Port.Net));
        Assert.Equal(Port.Serial, zEnumHelper<Port>.FromDescription("Serial port"));
    }

    [Fact]
    public void zEnumHelper_FallsBackWhenNothingMatches()
    {
        // A member without a Description gives an empty string, and an undefined value gives the
        // fallback passed in.
        Assert.Equal("", zEnumHelper<Port>.GetDescription(Port.None));
        Assert.Equal("?", zEnumHelper<Port>.GetDescription((Port)7, "?"));
        // Matching is case-sensitive, so the lowercase text misses and gives (Port)0.
        Assert.Equal((Port)0, zEnumHelper<Port>.FromDescription("serial port"));
    }

    [Fact]
    public void zQueue_EnqueuesArraysAndClampsCounts()
    {
        var queue = new zQueue<int>();
        // Enqueuing from index 1 skips the 9.
        queue.Enqueue(new[] { 9, 1, 2, 3, 4 }, 1);
        Assert.Equal(new[] { 1, 2 }, queue.Peek(2));
        Assert.Equal(new[] { 1 }, queue.Dequeue(1));
        // Peek leaves items in place; asking for 10 is clamped to the three present.
        Assert.Equal(new[] { 2, 3, 4 }, queue.Peek(10));
        var copy = new int[4];
        // Copying to index 1 leaves copy[0] at 0.
        queue.CopyTo(copy, 1);
        Assert.Equal(new[] { 0, 2, 3, 4 }, copy);
        // Asking for 10 is clamped to the three left, which empties the queue.
        Assert.Equal(new[] { 2, 3, 4 }, queue.Dequeue(10));
        queue.Enqueue(5);
        queue.Clear();
        Assert.Empty(queue.ToArray());
    }

    [Fact]
    public void zQueue_Circular_KeepsTheLastItems()
    {
        var queue = new zQueue_Circular<int>(3);
        for (int i = 1; i <= 5; i++)
            queue.Enqueue(i);
        Assert.Equal(new[] { 3, 4, 5 }, queue.ToArray());
        // Dequeue gives the oldest item kept, 3.
        Assert.Equal(3, queue.Dequeue());
    }

    [Fact]
    public void zArrays_CopiesBetween1DAnd2D()
    {
        var src = new[] { 1, 2, 3 };
        var grid = new int[3, 3];
        zArrays.Copy_1D2D_Array(src, grid, 0, 3);
        // Source values 2 and 3 land at [1,2] and [2,2].
        zArrays.Copy_1D2D_Array(src, 1, grid, 1, 2, 2);
        Assert.Equal(new[] { 1, 2, 3, 0, 0, 2, 0, 0, 3 }, Flat(grid));

        grid = new int[3, 3];
        zArrays.Copy_1D2D_Array_Row(src, grid, 1, 3);
        zArrays.Copy_1D2D_Array_Col(src, grid, 0, 1);
        zArrays.Copy_1D2D_Array_Row(src, 1, grid, 1, 2, 2);
        zArrays.Copy_1D2D_Array_Col(src, 2, grid, 0, 2, 1);
        Assert.Equal(new[] { 1, 0, 3, 1, 2, 3, 0, 2, 3 }, Flat(grid));

        var row = new int[4];
        zArrays.Copy_2D1D_Array_Row(grid, 1, 1, row, 1, 2);
        zArrays.Copy_2D1D_Array_Col(grid, 0, 2, row, 3, 1);
        Assert.Equal(new[] { 0, 2, 3, 3 }, row);

        var block = new int[3, 4];
        zArrays.Copy_2D2D_Array(grid, 1, block, 0, 2);
        zArrays.Copy_2D2D_Array(new[,] { { 7 }, { 8 } }, block, 0, 3);
        zArrays.Copy_2D2D_Array(grid, 1, 1, block, 2, 0, 1, 2);
        Assert.Equal(new[] { 1, 2, 3, 7, 0, 2, 3, 8, 2, 3, 0, 0 }, Flat(block));
        zArrays.Copy_2D2D_Array(new[,] { { 5, 6 } }, block);
        Assert.Equal(new[] { 5, 6, 3, 7 }, Flat(block).Take(4));
    }

    [Fact]
    public void zArrays_CopiesFailByThrowingSkippingOrStopping()
    {
        var grid = new int[2, 2];
        Assert.Throws<IndexOutOfRangeException>(() => zArrays.Copy_1D2D_Array(new[] { 1, 2, 3 }, grid, 0, 3));
        // The copy throws at the first index past row 0's width, and the 1 and 2 already written
        // stay.
        Assert.Equal(new[] { 1, 2, 0, 0 }, Flat(grid));
        Assert.Throws<IndexOutOfRangeException>(() => zArrays.Copy_1D2D_Array(new[] { 1 }, 0, grid, 0, 0, 2));
        Assert.Throws<IndexOutOfRangeException>(() => zArrays.Copy_2D2D_Array(grid, 0, new int[2, 3], 0, 1));

        var wide = new int[1, 4];
        // A count past the width copies only what fits, 1,2,3, with no exception.
        zArrays.Copy_1D2D_Array_Row(new[] { 1, 2, 3 }, wide, 0, 5);
        Assert.Equal(new[] { 1, 2, 3, 0 }, Flat(wide));

        var row = new int[3];
        zArrays.Copy_2D1D_Array_Row(new[,] { { 1, 2, 3, 4 } }, 0, 0, row, 1, 4);
        // Copying stops at the end of the three-slot destination, so only 1 and 2 land, from index
        // 1.
        Assert.Equal(new[] { 0, 1, 2 }, row);
    }

    [Fact]
    public void Resize2DArray_KeepsTheOverlap()
    {
        var grid = new[,] { { 1, 2 }, { 3, 4 } };
        zArrays.Resize2DArray(ref grid, 3, 1);
        // Shrinking 2x2 to 3x1 keeps column 0 of the two old rows, 1 and 3, and the new row is 0.
        Assert.Equal(new[] { 1, 3, 0 }, Flat(grid));
        int[,] none = null;
        zArrays.Resize2DArray(ref none, 3, 1);
        // A null array stays null.
        Assert.Null(none);
    }

    [Fact]
    public void RemoveAt_CutsAnIndexOrARange()
    {
        var src = new[] { 0, 1, 2, 3, 4, 5 };
        Assert.Equal(new[] { 0, 1, 3, 4, 5 }, zArrays.RemoveAt(src, 2));
        zArrays.RemoveAt(ref src, 1, 2);
        Assert.Equal(new[] { 0, 3, 4, 5 }, src);
        // A range from index 3 with count 2 runs past the four items, so the array is left
        // unchanged.
        zArrays.RemoveAt(ref src, 3, 2);
        Assert.Equal(new[] { 0, 3, 4, 5 }, src);
    }

    [Fact]
    public void RemoveZero_DropsZeros()
    {
        var data = new[] { 0.0, 1.5, -0.0, double.NaN };
        // Both 0.0 and -0.0 equal zero and are dropped; NaN equals nothing, so it stays.
        Assert.Equal(new[] { 1.5, double.NaN }, zArrays.RemoveZero(data));
        Assert.True(zArrays.RemoveZero(ref data));
        Assert.Equal(2, data.Length);
        var zeros = new[] { 0.0 };
        // The ref form returns false when nothing remains, as with a lone zero, and true while
        // items remain.
        Assert.False(zArrays.RemoveZero(ref zeros));
        Assert.Empty(zeros);
    }

    static int[] Flat(int[,] grid)
    {
        return grid.Cast<int>().ToArray();
    }
}
