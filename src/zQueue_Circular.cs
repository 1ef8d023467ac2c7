/*
 * Keeps only the most recent items, up to a fixed capacity, in an inner Queue<T>: once the queue
 * is full, each Enqueue drops the oldest item before adding the new one.
 */
using System.Collections.Generic;
using System.Linq;

public class zQueue_Circular<T>
{
    private readonly Queue<T> _queue;
    private readonly int _capacity;

    public int Count => _queue.Count;

    public zQueue_Circular(int capacity)
    {
        _queue = new Queue<T>(capacity);
        _capacity = capacity;
    }

    public void Enqueue(T item)
    {
        // With capacity 3, enqueuing 1, 2, 3, 4 leaves 2, 3, 4; the capacity must be at least 1,
        // because at 0 the first Enqueue dequeues from an empty queue and throws.
        if (_queue.Count == _capacity)
        {
            _queue.Dequeue();
            _queue.Enqueue(item);
        }
        else
        {
            _queue.Enqueue(item);
        }
    }

    public T Dequeue()
    {
        return _queue.Dequeue();
    }

    public T Peek()
    {
        return _queue.Peek();
    }

    public void Clear()
    {
        _queue.Clear();
    }

    public T[] ToArray()
    {
        while (Count > _capacity)
        {
            _queue.Dequeue();
        }

        return _queue.ToArray();
    }

    public void CopyTo(T[] array, int arrayIndex = 0)
    {
        while (Count > _capacity)
        {
            _queue.Dequeue();
        }

        _queue.CopyTo(array, arrayIndex);
    }
}
