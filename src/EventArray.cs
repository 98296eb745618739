/*
 * Wraps a fixed-size array so that each indexed write notifies subscribers. OnSet receives the
 * index and the new value, then OnChange receives the index, the old value and the new value.
 * Reads only return the stored element.
 */
using System;
using System.Runtime.CompilerServices;

public sealed class EventArray<T>
{
    public delegate void Change(int index, T oldvalue, T newvalue);
    public delegate void Write(int index, T value);

    private T[] elements;
    private Write OnWrote;
    private Change OnChanged;

    public EventArray(int size)
    {
        elements = new T[size];
    }

    public event Write OnSet
    {
        // Synchronized on an instance accessor locks the whole object, so concurrent subscribe and
        // unsubscribe calls cannot lose a handler.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            OnWrote = (Write)Delegate.Combine(OnWrote, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            OnWrote = (Write)Delegate.Remove(OnWrote, value);
        }
    }

    public event Change OnChange
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            OnChanged = (Change)Delegate.Combine(OnChanged, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            OnChanged = (Change)Delegate.Remove(OnChanged, value);
        }
    }

    public T this[int index]
    {
        get
        {
            // The getter checks bounds explicitly; the setter relies on the array access throwing.
            if (0 > index || index >= elements.Length)
                throw new IndexOutOfRangeException();

            return elements[index];
        }

        set
        {
            // An out-of-range index throws here, before the store or any handler runs.
            T oldvalue = elements[index];
            elements[index] = value;
            // Write handlers run before change handlers, and both fire even when the new value
            // equals the old one.
            if (OnWrote != null)
                OnWrote(index, value);
            if (OnChanged != null)
                OnChanged(index, oldvalue, value);
        }
    }
}
