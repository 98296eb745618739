/*
 * Keeps an int inside a ring of array cells, each masked by XOR, so the plain number sits in no
 * single field. TssSdtIntSlot stores each write in the next cell, masked with a fresh key from
 * TssSdtDataTypeFactory, and moves a cursor that starts at a random index. Each read unmasks the
 * cell under the cursor with the latest key. TssSdtInt wraps one slot, which it creates on first
 * use. It adds implicit conversions, value comparison, and increment and decrement, and each of
 * these builds a new instance.
 */
using System;

public class TssSdtIntSlot
{
    private int[] m_value;
    private int m_xor_key;
    private int m_index;
    public TssSdtIntSlot()
    {
        m_value = new int[TssSdtDataTypeFactory.GetValueArraySize()];
        // Taking the random number modulo the array length keeps the cursor inside the array.
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }

    /// <summary>
    /// Always returns a newly built slot.
    /// </summary>
    public static TssSdtIntSlot NewSlot(TssSdtIntSlot slot)
    {
        CollectSlot(slot);
        TssSdtIntSlot result = new TssSdtIntSlot();
        return result;
    }

    private static void CollectSlot(TssSdtIntSlot slot)
    {
    }

    /// <summary>
    /// The key is replaced before each write, so only the current cell can still be decoded.
    /// Example: with length 4 and cursor 3, the next cell is 4, which wraps to 0.
    /// </summary>
    public void SetValue(int v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetIntXORKey();

        int new_index = m_index + 1;
        if (new_index == m_value.Length)
        {
            new_index = 0;
        }

        m_value[new_index] = v ^ m_xor_key;
        m_index = new_index;
    }

    /// <summary>
    /// Before any SetValue, both the cell and the key default to 0, so the result is 0.
    /// </summary>
    public int GetValue()
    {
        int v = m_value[m_index];
        v = v ^ m_xor_key;
        return v;
    }
}

public class TssSdtInt
{
    private TssSdtIntSlot m_slot;

    public TssSdtInt() { }
    public static TssSdtInt NewTssSdtInt()
    {
        TssSdtInt result = new TssSdtInt();
        result.m_slot = TssSdtIntSlot.NewSlot(null);
        return result;
    }

    /// <summary>
    /// Creating the slot here lets a default-constructed instance read as 0 and accept writes.
    /// </summary>
    private int GetValue()
    {
        if (m_slot == null)
        {
            m_slot = TssSdtIntSlot.NewSlot(null);
        }

        return m_slot.GetValue();
    }

    private void SetValue(int v)
    {
        if (m_slot == null)
        {
            m_slot = TssSdtIntSlot.NewSlot(null);
        }

        m_slot.SetValue(v);
    }

    public override bool Equals(System.Object obj)
    {
        return base.Equals(obj);
    }

    /// <summary>
    /// The hash comes from the decoded value, so equal values give equal hashes.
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
    public static implicit operator int(TssSdtInt v)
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

    public static implicit operator TssSdtInt(int v)
    {
        TssSdtInt result = new TssSdtInt();
        result.SetValue(v);
        return result;
    }

    /// <summary>
    /// Two nulls are equal, one null is unequal, and otherwise the decoded values are compared.
    /// object.Equals checks for null without calling this operator again.
    /// </summary>
    public static bool operator ==(TssSdtInt a, TssSdtInt b)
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

    public static bool operator !=(TssSdtInt a, TssSdtInt b)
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
    /// A new instance is returned and v is left unchanged, so other references keep the old value.
    /// A null operand counts as 0 and gives 1.
    /// </summary>
    public static TssSdtInt operator ++(TssSdtInt v)
    {
        TssSdtInt result = new TssSdtInt();
        if (v == null)
        {
            result.SetValue(0 + 1);
        }
        else
        {
            int vv = v.GetValue();
            vv++;
            result.SetValue(vv);
        }

        return result;
    }

    public static TssSdtInt operator --(TssSdtInt v)
    {
        TssSdtInt result = new TssSdtInt();
        if (v == null)
        {
            result.SetValue(0 - 1);
        }
        else
        {
            int vv = v.GetValue();
            vv--;
            result.SetValue(vv);
        }

        return result;
    }
}
