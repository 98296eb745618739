/// <summary>
/// Uses the same ring scheme for long. Each SetValue takes a new key from GetLongXORKey, moves the
/// cursor forward with wraparound, and stores the masked value. GetValue unmasks the cell under the
/// cursor and returns 0 before the first write, because the cell and key both start at 0.
/// </summary>
public class TssSdtLongSlot
{
    private long[] m_value;
    private long m_xor_key;
    private int m_index;
    public TssSdtLongSlot()
    {
        m_value = new long[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }

    public static TssSdtLongSlot NewSlot(TssSdtLongSlot slot)
    {
        CollectSlot(slot);
        TssSdtLongSlot result = new TssSdtLongSlot();
        return result;
    }

    private static void CollectSlot(TssSdtLongSlot slot)
    {
    }

    public void SetValue(long v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetLongXORKey();

        int new_index = m_index + 1;
        if (new_index == m_value.Length)
        {
            new_index = 0;
        }

        m_value[new_index] = v ^ m_xor_key;
        m_index = new_index;
    }

    public long GetValue()
    {
        long v = m_value[m_index];
        v = v ^ m_xor_key;
        return v;
    }
}
