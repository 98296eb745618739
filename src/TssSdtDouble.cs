/*
 * Keeps a double in memory only in encoded form. TssSdtDoubleSlot stores encoded 64-bit words in a
 * ring array, takes a new byte key on every write and hands encoding and decoding to
 * TssSdtDataTypeFactory. TssSdtDouble owns one slot and exposes it through implicit conversions,
 * comparisons and operators. A read decodes only the current cell with the current key, and
 * increment or decrement builds a new object.
 */
using System;
using LitJson;

public class TssSdtDoubleSlot
{
    // value array
    private UInt64[] m_value;
    
    // xor 密钥
    private byte m_xor_key;
    
    // 存储在哪个位置？
    private int m_index;
    
    // 构造函数
    public TssSdtDoubleSlot()
    {
        m_value = new UInt64[TssSdtDataTypeFactory.GetValueArraySize()];
        int random_start_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
        // The modulo keeps the random start inside the array, and the first write goes to the next
        // cell.
        m_index = random_start_index;
    }
    
    // 新建 double slot
    public static TssSdtDoubleSlot NewSlot(TssSdtDoubleSlot slot)
    {
        TssSdtDoubleSlot.CollectSlot(slot);
        TssSdtDoubleSlot newslot = new TssSdtDoubleSlot();
        return newslot;
    }
    
    private static void CollectSlot(TssSdtDoubleSlot slot)
    {
    }
    
    // 修改值
    public void SetValue(double v)
    {
        // 重新生成随机 xor key
        m_xor_key = TssSdtDataTypeFactory.GetByteXORKey();
        
        // new 位置
        int index_new = m_index + 1;
        // Steps one cell forward and wraps: with length 4 and m_index 3, the write goes to cell 0.
        if ((index_new == m_value.Length))
        {
            index_new = 0;
        }
        
        // 写入新的掩码值
        m_value[index_new] = TssSdtDataTypeFactory.GetDoubleEncValue(v, m_xor_key);
        
        // The index advances only after the encoded word is stored, which keeps m_index and
        // m_xor_key matched for GetValue.
        m_index  = index_new;
    }

    // 读取值
    public double GetValue()
    {
        // 读取随机掩码值
        UInt64 value_enc = m_value[m_index];
        
        // 去掉掩码
        double ret = TssSdtDataTypeFactory.GetDoubleDecValue(value_enc, m_xor_key);
        
        // Cells written before the latest key change can no longer be decoded, since only the
        // current key is kept.
        return ret;
    }
}

public class TssSdtDouble
{
    // slot
    private TssSdtDoubleSlot m_slot;
    
    // 构造函数
    public TssSdtDouble()
    {
    }
    
    // 新建对象的工厂函数
    public static TssSdtDouble NewTssSdtDouble()
    {
        TssSdtDouble obj = new TssSdtDouble();
        obj.m_slot = TssSdtDoubleSlot.NewSlot(null);
        return obj;
    }
    
    // 基本操作
    private double GetValue()
    {
        // 保证兼容
        if (m_slot == null)
        {
            // Creating the slot lazily lets a TssSdtDouble made with the plain constructor be read
            // or written without a null check.
            m_slot = TssSdtDoubleSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    private void SetValue(double v)
    {
        // 保证兼容
        if (m_slot == null)
        {
            m_slot = TssSdtDoubleSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        // The hash comes from the decoded value, so objects holding equal doubles hash alike.
        return GetValue().GetHashCode();
    }
    public override string ToString()
    {
        return String.Format("{0}", GetValue());
    }
    
    // 隐式类型转换 <-> double
    public static implicit operator double (TssSdtDouble v)
    {
        if (v == null)
        {
            // Null converts to 0.0 instead of throwing.
            return (double)0.0f;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtDouble(double v)
    {
        TssSdtDouble tssr = new TssSdtDouble();
        tssr.SetValue(v);
        return tssr;
    }

    // == 运算符
    public static bool operator ==(TssSdtDouble a, TssSdtDouble b)
    {
        // Object.Equals tests for null without re-entering this overloaded operator.
        if (System.Object.Equals(a, null) && System.Object.Equals(b, null))
        {
            return true;
        }
        else if (System.Object.Equals(a, null) || System.Object.Equals(b, null))
        {
            return false;
        }
        else
        {
            return (a.GetValue() == b.GetValue());
        }
    }
    public static bool operator !=(TssSdtDouble a, TssSdtDouble b)
    {
        if (System.Object.Equals(a, null) && System.Object.Equals(b, null))
        {
            return false;
        }
        else if (System.Object.Equals(a, null) || System.Object.Equals(b, null))
        {
            return true;
        }
        else
        {
            return !(a.GetValue() == b.GetValue());
        }
    }

    // ++x 运算符
    public static TssSdtDouble operator ++(TssSdtDouble v)
    {
        TssSdtDouble ret = new TssSdtDouble();
        if (v == null)
        {
            // Null counts as 0 here, so incrementing it yields 1 and decrementing it yields -1.
            ret.SetValue(1);
        }
        else
        {
            double value = v.GetValue();
            value++;
            ret.SetValue(value);
        }
        return ret;
    }

    // --x 运算符
    public static TssSdtDouble operator --(TssSdtDouble v)
    {
        TssSdtDouble ret = new TssSdtDouble();
        if (v == null)
        {
            ret.SetValue(-1);
        }
        else
        {
            double value = v.GetValue();
            value--;
            ret.SetValue(value);
        }
        return ret;
    }
}
