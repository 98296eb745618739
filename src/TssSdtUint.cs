/*
 * Keeps a uint in a ring of array cells, each masked by XOR. TssSdtUintSlot masks each written
 * value with a new key from GetUintXORKey and stores it in the cell after the cursor, wrapping at
 * the end of the array. The slot decodes the cell under the cursor when read. TssSdtUint holds one
 * slot, creates it on first use, and offers conversions, comparisons, and increment and decrement
 * that return new instances.
 */
using System;

public class TssSdtUintSlot
{
    private uint[] m_value;
    private uint m_xor_key;
    private int m_index;
    public TssSdtUintSlot()
    {
        m_value = new uint[TssSdtDataTypeFactory.GetValueArraySize()];
        // The random start is reduced modulo the array length so the cursor is always a valid
        // index.
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }

    public static TssSdtUintSlot NewSlot(TssSdtUintSlot slot)
    {
        CollectSlot(slot);
        TssSdtUintSlot result = new TssSdtUintSlot();
        return result;
    }

    private static void CollectSlot(TssSdtUintSlot slot)
    {
    }

    /// <summary>
    /// Changing the key on every write means earlier cells no longer decode. Example: with length 3
    /// and cursor 2, the value goes into cell 0.
    /// </summary>
    public void SetValue(uint v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetUintXORKey();

        int new_index = m_index + 1;
        if (new_index == m_value.Length)
        {
            new_index = 0;
        }

        m_value[new_index] = v ^ m_xor_key;
        m_index = new_index;
    }

    /// <summary>
    /// Returns 0 until the first write, since the cell and key start at zero.
    /// </summary>
    public uint GetValue()
    {
        uint v = m_value[m_index];
        v = v ^ m_xor_key;
        return v;
    }
}

public class TssSdtUint
{
    private TssSdtUintSlot m_slot;

    public TssSdtUint() { }
    public static TssSdtUint NewTssSdtUint()
    {
        TssSdtUint result = new TssSdtUint();
        result.m_slot = TssSdtUintSlot.NewSlot(null);
        return result;
    }

    /// <summary>
    /// Creating the slot here means an instance made with new TssSdtUint() reads as 0.
    /// </summary>
    private uint GetValue()
    {
        if (m_slot == null)
        {
            m_slot = TssSdtUintSlot.NewSlot(null);
        }

        return m_slot.GetValue();
    }

    private void SetValue(uint v)
    {
        if (m_slot == null)
        {
            m_slot = TssSdtUintSlot.NewSlot(null);
        }

        m_slot.SetValue(v);
    }

    public override bool Equals(System.Object obj)
    {
        return base.Equals(obj);
    }

    /// <summary>
    /// The hash is based on the decoded number, so instances holding the same value hash the same.
    /// </summary>
    public override int GetHashCode()
    {
        return this.GetValue().GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}", this.GetValue());
    }

    /// <summary>
    /// A null reference converts to 0.
    /// </summary>
    public static implicit operator uint(TssSdtUint v)
    {
        if (v == null)
        {
            return 0;
        }
        else
        {
            return v.GetValue();
        }
    }

    public static implicit operator TssSdtUint(uint v)
    {
        TssSdtUint result = new TssSdtUint();
        result.SetValue(v);
        return result;
    }

    /// <summary>
    /// Two nulls are equal and one null is unequal; otherwise the decoded numbers decide.
    /// object.Equals avoids calling this operator again.
    /// </summary>
    public static bool operator ==(TssSdtUint a, TssSdtUint b)
    {
        if (object.Equals(a, null) && object.Equals(b, null))
        {
            return true;
        }

        if (object.Equals(a, null) || object.Equals(b, null))
        {
            return false;
        }

        return a.GetValue() == b.GetValue();
    }

    public static bool operator !=(TssSdtUint a, TssSdtUint b)
    {
        if (object.Equals(a, null) && object.Equals(b, null))
        {
            return false;
        }

        if (object.Equals(a, null) || object.Equals(b, null))
        {
            return true;
        }

        return a.GetValue() != b.GetValue();
    }

    /// <summary>
    /// The result is a new instance, so the operand's object is not changed. A null operand gives
    /// 1, and uint.MaxValue wraps to 0 in the default unchecked context.
    /// </summary>
    public static TssSdtUint operator ++(TssSdtUint v)
    {
        TssSdtUint result = new TssSdtUint();
        if (v == null)
        {
            result.SetValue(0 + 1);
        }
        else
        {
            uint vv = v.GetValue();
            vv++;
            result.SetValue(vv);
        }

        return result;
    }

    /// <summary>
    /// A null operand is treated as 0, and decrementing that uint wraps to 4294967295 in the
    /// default unchecked context. Likewise, decrementing 0 gives 4294967295.
    /// </summary>
    public static TssSdtUint operator --(TssSdtUint v)
    {
        TssSdtUint result = new TssSdtUint();
        if (v == null)
        {
            uint zero = 0;
            zero--;
            result.SetValue(zero);
        }
        else
        {
            uint vv = v.GetValue();
            vv--;
            result.SetValue(vv);
        }

        return result;
    }
}
