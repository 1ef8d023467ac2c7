/*
 * Wraps a Queue<T> to add enqueueing from an array, dequeueing and peeking up to a count, and
 * copying to arrays. All members work on the one inner queue, and the class holds no other state.
 */
using System.Collections.Generic;

public class zQueue<T>
{
    private readonly Queue<T> _queue;

    public int Count => _queue.Count;

    public zQueue()
    {
        _queue = new Queue<T>();
    }

    public void Enqueue(T item)
    {
        _queue.Enqueue(item);
    }

    public void Enqueue(T[] items, int startindex = 0)
    {
        for (var i = startindex; i < items.Length; i++)
        {
            _queue.Enqueue(items[i]);
        }
    }

    public T Dequeue()
    {
        return _queue.Dequeue();
    }

    public T[] Dequeue(int count)
    {
        // A request larger than the queue is clamped, so asking for 10 of 4 items returns and
        // removes all 4, and an empty queue gives an empty array.
        if (count > Count)
        {
            count = Count;
        }

        var items = new T[count];

        for (var i = 0; i < count; i++)
        {
            items[i] = _queue.Dequeue();
        }

        return items;
    }

    public T Peek()
    {
        return _queue.Peek();
    }

    public T[] Peek(int count)
    {
        if (count > Count)
        {
            count = Count;
        }

        var items = new T[count];
        // Peeks by copying the whole queue and taking its first count items, so nothing is
        // removed.
        var all = _queue.ToArray();

        for (var i = 0; i < count; i++)
        {
            items[i] = all[i];
        }

        return items;
    }

    public void Clear()
    {
        _queue.Clear();
    }

    public T[] ToArray()
    {
        return _queue.ToArray();
    }

    public void CopyTo(T[] array, int index = 0)
    {
        _queue.CopyTo(array, index);
    }
}
