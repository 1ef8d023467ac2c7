/*
 * Static generic helpers that move elements between one- and two-dimensional arrays by row, column
 * or block, resize a 2D array, cut elements out of a 1D array and strip zeros from double arrays.
 * The methods share no state: callers pass every index and count, and the copies go element by
 * element so that they work across array ranks. They differ in how they fail. The first three let
 * an out-of-range index throw to the caller. The rest wrap the copy in an empty catch, so they
 * skip elements or stop early and leave a partial copy with no signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class zArrays
{
    /// <summary>
    /// Copy a 1D array to a 2D array row (dst[dstRow, i] = src[i]).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 1D array.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstRow">Destination row(1st dim.) index.</param>
    /// <param name="len">Length of the source 1D array.</param>
    public static void Copy_1D2D_Array<T>(T[] src, T[,] dst, int dstRow, int len)
    {
        // len is used as given; if it exceeds src.Length or the row width, an
        // IndexOutOfRangeException propagates to the caller, and the elements before it have
        // already been written.
        for (var i = 0; i < len; i++)
        {
            dst[dstRow, i] = src[i];
        }
    }

    /// <summary>
    /// Copy a 1D array to a 2D array column (dst[dstIndex + i, dstCol] = src[srcIndex + i]).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 1D array.</param>
    /// <param name="srcIndex">Source start index.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstIndex">Destination start index.</param>
    /// <param name="dstCol">Destination column(2nd dim.) index.</param>
    /// <param name="len">Length of the source 1D array.</param>
    public static void Copy_1D2D_Array<T>(T[] src, int srcIndex, T[,] dst, int dstIndex, int dstCol, int len)
    {
        // Writes down column dstCol starting at row dstIndex, e.g. srcIndex 2, dstIndex 5, len 3
        // copies src[2..4] into dst[5..7, dstCol]; a bad index throws to the caller.
        for (var i = 0; i < len; i++)
        {
            dst[dstIndex + i, dstCol] = src[srcIndex + i];
        }
    }
    /// <summary>
    /// Copy rows of a 2D array to rows of another 2D array, columns 0 to 2 (dst[i + dstIndex, 0..2] = src[i + srcIndex, 0..2] for i in 0..len).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 2D array.</param>
    /// <param name="srcIndex">Source start index.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstIndex">Destination start index.</param>
    /// <param name="len">Number of rows to copy.</param>
    public static void Copy_2D2D_Array<T>(T[,] src, int srcIndex, T[,] dst, int dstIndex, int len)
    {
        // The column count is fixed at three whatever the arrays' widths, so both arrays need at
        // least three columns, and len rows must exist from srcIndex in src and from dstIndex in
        // dst.
        for (var i = 0; i < len; i++)
        {
            var s = srcIndex + i;
            var t = dstIndex + i;
            dst[t, 0] = src[s, 0];
            dst[t, 1] = src[s, 1];
            dst[t, 2] = src[s, 2];
        }
    }
    /// <summary>
    /// Copy a 1D array to a 2D array row (dst[row, i] = src[i]).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 1D array.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstRow">Destination row(1st dim.) index.</param>
    /// <param name="len">Length of the source 1D array.</param>
    public static void Copy_1D2D_Array_Row<T>(T[] src, T[,] dst, int dstRow, int len)
    {
        for (var i = 0; i < len; i++)
        {
            // The try sits inside the loop, so an index outside src or dst is skipped and the loop
            // goes on; with len 5, a src of 3 elements and a row of 4 columns, indices 0-2 are
            // copied and 3-4 are dropped without error.
            try
            {
                dst[dstRow, i] = src[i];    // 2차원 배열의 0번째 차원은 source 배열의 첫번째 차원에 해당.
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Copy a 1D array to a 2D array column (dst[i, col] = src[i]).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 1D array.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstCol">Destination column(2nd dim.) index.</param>
    /// <param name="len">Length of the source 1D array.</param>
    public static void Copy_1D2D_Array_Col<T>(T[] src, T[,] dst, int dstCol, int len)
    {
        for (var i = 0; i < len; i++)
        {
            // Same per-element skipping as the row version: indices past src, or rows past dst's
            // height, are passed over one by one while the loop runs on to len.
            try
            {
                dst[i, dstCol] = src[i];    // 2차원 배열의 1번째 차원은 source 배열의 첫번째 차원에 해당.
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Copy a subset of a 1D array to a subset of a 2D array row.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 1D array.</param>
    /// <param name="srcIndex">Source start index.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstIndex">Destination start index.</param>
    /// <param name="dstRow">Destination row(1st dim.) index.</param>
    /// <param name="len">Length of the source 1D array.</param>
    public static void Copy_1D2D_Array_Row<T>(T[] src, int srcIndex, T[,] dst, int dstIndex, int dstRow, int len)
    {
        // Here the try wraps the whole loop, so the first out-of-range index ends the copy; e.g.
        // dstIndex 3 on a row of 5 columns with len 4 writes columns 3 and 4, then stops, and the
        // caller gets no signal.
        try
        {
            for (var i = 0; i < len; i++)
            {
                dst[dstRow, dstIndex + i] = src[srcIndex + i];
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Copy a subset of a 1D array to a subset of a 2D array column.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 1D array.</param>
    /// <param name="srcIndex">Source start index.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstIndex">Destination start index.</param>
    /// <param name="dstCol">Destination column(2nd dim.) index.</param>
    /// <param name="len">Length of the source 1D array.</param>
    public static void Copy_1D2D_Array_Col<T>(T[] src, int srcIndex, T[,] dst, int dstIndex, int dstCol, int len)
    {
        // Ends at the first bad index and keeps the rows already written, as the row variant does.
        try
        {
            for (var i = 0; i < len; i++)
            {
                dst[dstIndex + i, dstCol] = src[srcIndex + i];
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Copy a subset of a 2D array row to a subset of a 1D array.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 2D array.</param>
    /// <param name="srcIndex">Source start index.</param>
    /// <param name="srcRow">Source row(1st dim.) index.</param>
    /// <param name="dst">Destination 1D array.</param>
    /// <param name="dstIndex">Destination start index.</param>
    /// <param name="len">Length of the source 2D array.</param>
    public static void Copy_2D1D_Array_Row<T>(T[,] src, int srcIndex, int srcRow, T[] dst, int dstIndex, int len)
    {
        // Reads along row srcRow from column srcIndex; the copy ends without error at whichever of
        // src's row or dst runs out first.
        try
        {
            for (var i = 0; i < len; i++)
            {
                dst[dstIndex + i] = src[srcRow, srcIndex + i];
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Copy a subset of a 2D array column to a subset of a 1D array.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 2D array.</param>
    /// <param name="srcIndex">Source start index.</param>
    /// <param name="srcCol">Source column(2nd dim.) index.</param>
    /// <param name="dst">Destination 1D array.</param>
    /// <param name="dstIndex">Destination start index.</param>
    /// <param name="len">Length of the source 2D array.</param>
    public static void Copy_2D1D_Array_Col<T>(T[,] src, int srcIndex, int srcCol, T[] dst, int dstIndex, int len)
    {
        // Reads down column srcCol from row srcIndex and ends silently at the first index outside
        // src or dst.
        try
        {
            for (var i = 0; i < len; i++)
            {
                dst[dstIndex + i] = src[srcIndex + i, srcCol];
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Copy a subset of a 2D array to a subset of another 2D array. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 2D array.</param>
    /// <param name="srcRow">Source row(1st dim.) index.</param>
    /// <param name="srcCol">Source column(2nd dim.) index.</param>
    /// <param name="dst">Destination 2D array.</param>
    /// <param name="dstRow">Destination row(1st dim.) index.</param>
    /// <param name="dstCol">Destination column(2nd dim.) index.</param>
    /// <param name="rows">Number of rows to copy.</param>
    /// <param name="cols">Number of columns to copy.</param>
    public static void Copy_2D2D_Array<T>(T[,] src, int srcRow, int srcCol, T[,] dst, int dstRow, int dstCol, int rows, int cols)
    {
        // Copies a rows×cols block from (srcRow, srcCol) to (dstRow, dstCol) row by row; the first
        // out-of-range cell ends the whole copy and keeps the finished rows plus the part of the
        // current row before it.
        try
        {
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < cols; j++)
                {
                    dst[dstRow + i, dstCol + j] = src[srcRow + i, srcCol + j];
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Pastes all of src into dst with its top-left corner at (dstRow, dstCol); a 2×3 src at (1, 4)
    /// needs a dst of at least 3 rows and 7 columns, or copying stops at the first cell that falls
    /// outside.
    /// </summary>
    public static void Copy_2D2D_Array<T>(T[,] src, T[,] dst, int dstRow, int dstCol)
    {
        try
        {
            var srcRows = src.GetLength(0);
            var srcCols = src.GetLength(1);

            for (var i = 0; i < srcRows; i++)
            {
                for (var j = 0; j < srcCols; j++)
                {
                    dst[dstRow + i, dstCol + j] = src[i, j];
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Copy a 2D array to another 2D array from (0,0).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 2D array.</param>
    /// <param name="dst">Destination 2D array.</param>
    public static void Copy_2D2D_Array<T>(T[,] src, T[,] dst)
    {
        // Equivalent to pasting at (0, 0), so dst must be at least as large as src in both
        // dimensions, or the copy ends at the first cell past dst's edge.
        try
        {
            var srcRows = src.GetLength(0);
            var srcCols = src.GetLength(1);

            for (var i = 0; i < srcRows; i++)
            {
                for (var j = 0; j < srcCols; j++)
                {
                    dst[i, j] = src[i, j];
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Resize 2D array.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src">Source 2D array.</param>
    /// <param name="rows"></param>
    /// <param name="cols"></param>
    public static void Resize2DArray<T>(ref T[,] src, int rows, int cols)
    {
        // A null array is left null and is not replaced by a new array.
        if (src == null)
            return;

        // Cells outside the copied overlap keep default(T), e.g. 0 for numeric types.
        var dst = new T[rows, cols]; // 새로운 2차원 배열 생성

        // Only the overlap is copied: resizing 4×5 to 3×7 copies 3 rows × 5 columns, drops the
        // fourth row and leaves columns 5-6 at default.
        var copyRows = Math.Min(rows, src.GetLength(0)); // 복사할 행 수 결정
        var copyCols = Math.Min(cols, src.GetLength(1)); // 복사할 열 수 결정
        try
        {
            for (var row = 0; row < copyRows; row++)
            {
                for (var col = 0; col < copyCols; col++)
                {
                    dst[row, col] = src[row, col]; // 데이터 복사
                }
            }
        }
        catch
        {
        }

        // Assigning through ref replaces only the caller's variable; any other reference to the
        // old array keeps the old size and contents.
        src = dst;
    }

    /// <summary>
    /// Remove an element at the specific index from the specific array.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src"></param>
    /// <param name="idx"></param>
    /// <returns></returns>
    public static T[] RemoveAt<T>(T[] src, int idx)
    {
        // Builds a new array one shorter, the part before idx followed by the part after it
        // shifted left by one; for length 5 and idx 2, size is 4, src[0..1] is copied, then
        // src[3..4] goes into positions 2..3. idx must lie in 0..Length-1, and src itself is not
        // changed.
        var size = src.Length - 1;
        var arrSrc = new T[size];
        if (idx > 0)
            Array.Copy(src, 0, arrSrc, 0, idx);
        if (idx < size)
            Array.Copy(src, idx + 1, arrSrc, idx, size - idx);
        return arrSrc;
    }
    /// <summary>
    /// Remove elements from the specific range from the specific array.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="src"></param>
    /// <param name="index"></param>
    /// <param name="count"></param>
    public static void RemoveAt<T>(ref T[] src, int index, int count = 1)
    {
        // A range that runs past the end returns with src unchanged, so index + count must not
        // exceed Length.
        if (src.Length < index + count)
            return;

        // Moves the tail left over the removed range inside src, then trims it; for length 6,
        // index 1 and count 2, size is 4 and len is 3, src[3..5] goes through a temporary and is
        // written back at 1, and the kept items are old 0, 3, 4, 5.
        var size = src.Length - count;
        var len = size - index;
        try
        {
            var arrSrc = new T[len];
            Array.Copy(src, index + count, arrSrc, 0, len);
            arrSrc.CopyTo(src, index);
            // Array.Resize allocates a new array and redirects the ref, so only the caller's
            // variable sees the shorter array.
            Array.Resize(ref src, size);
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Remove all 0 value from the data array.
    /// < !!! There is VERY POSSIBLE that you lost the INDEX in the result array. >
    /// </summary>
    /// <param name="src"></param>
    /// <returns>
    /// True : Non Zero data exists.
    /// False : No Non Zero data.
    /// </returns>
    public static bool RemoveZero(ref double[] src)
    {
        // The test is != 0.0, so both 0.0 and -0.0 are removed, while NaN is kept because NaN !=
        // 0.0 is true; the remaining values keep their original order.
        var result = new List<double>();
        for (var i = 0; i < src.Length; i++)
        {
            if (src[i] != 0.0)
            {
                result.Add(src[i]);
            }
        }

        // The caller's array is replaced; an empty or all-zero input leaves an empty array and
        // returns false.
        src = result.ToArray();
        return src.Length > 0;
    }
    /// <summary>
    /// Remove all 0 value from the data array.
    /// < !!! There is VERY POSSIBLE that you lost the INDEX in the result array. >
    /// </summary>
    /// <param name="src"></param>
    public static double[] RemoveZero(double[] src)
    {
        // Uses the same filter as the ref overload but returns a new array and leaves src
        // unchanged.
        var result = new List<double>();
        for (var i = 0; i < src.Length; i++)
        {
            if (src[i] != 0.0)
            {
                result.Add(src[i]);
            }
        }

        return result.ToArray();
    }
}
