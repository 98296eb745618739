/*
 * Keeps an Int16 in memory only in masked form. TssSdtShortSlot XORs each new value with a new
 * 16-bit key from TssSdtDataTypeFactory and stores it in the next cell of a ring array. It reads
 * back only the current cell with the current key. TssSdtShort owns one slot and exposes it
 * through implicit conversions, comparisons and operators, and its increment and decrement return
 * new objects.
 */
using System;
using LitJson;

public class TssSdtShortSlot
{
    // value array
    private Int16[] m_value;
    
    // xor 密钥
    private Int16 m_xor_key;
    
    // 存储在哪个位置？
    private int m_index;
    
    // 构造函数
    public TssSdtShortSlot()
    {
        m_value = new Int16[TssSdtDataTypeFactory.GetValueArraySize()];
        int random_start_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
        // The modulo keeps the random start inside the array, and the first SetValue writes the
        // following cell.
        m_index = random_start_index;
    }
    
    // 新建 Int16 slot
    public static TssSdtShortSlot NewSlot(TssSdtShortSlot slot)
    {
        TssSdtShortSlot.CollectSlot(slot);
        TssSdtShortSlot newslot = new TssSdtShortSlot();
        return newslot;
    }
    
    private static void CollectSlot(TssSdtShortSlot slot)
    {
    }
    
    // 修改值
    public void SetValue(Int16 v)
    {
        // 重新生成随机 xor key
        m_xor_key = TssSdtDataTypeFactory.GetShortXORKey();
        
        // new 位置
        int index_new = m_index + 1;
        // With a length of 4 and m_index 3, index_new reaches 4 and wraps to 0.
        if ((index_new == m_value.Length))
        {
            index_new = 0;
        }
        
        // 写入新的掩码值
        Int16 v_xor_encrypt = v; v_xor_encrypt ^= m_xor_key;
        m_value[index_new] = v_xor_encrypt;
        // For v 100 and key 7 the cell holds 99, and 99 ^ 7 restores 100; the index moves only
        // after the write.
        m_index = index_new;
    }

    // 读取值
    public Int16 GetValue()
    {
        // 读取随机掩码值
        Int16 ret = m_value[m_index];
        // 去掉掩码
        ret ^= m_xor_key;
        // Only the current cell decodes correctly, because older cells were masked with keys that
        // have been replaced; a slot that was never set reads 0.
        return ret;
    }
}

public class TssSdtShort
{
    // slot
    private TssSdtShortSlot m_slot;
    
    // 构造函数
    public TssSdtShort()
    {
    }
    
    // 新建对象的工厂函数
    public static TssSdtShort NewTssSdtShort()
    {
        TssSdtShort obj = new TssSdtShort();
        obj.m_slot = TssSdtShortSlot.NewSlot(null);
        return obj;
    }
    
    // 基本操作
    private Int16 GetValue()
    {
        // 保证兼容
        if (m_slot == null)
        {
            // Lazy creation lets an object built with the plain constructor be used without a null
            // check.
            m_slot = TssSdtShortSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    private void SetValue(Int16 v)
    {
        // 保证兼容
        if (m_slot == null)
        {
            m_slot = TssSdtShortSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        // The hash comes from the unmasked value, so equal shorts hash alike.
        return GetValue().GetHashCode();
    }
    public override string ToString()
    {
        return String.Format("{0}", GetValue());
    }
    
    // 隐式类型转换 <-> Int16
    public static implicit operator Int16 (TssSdtShort v)
    {
        if (v == null)
        {
            // Null becomes 0 instead of throwing.
            return (Int16)0;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtShort(Int16 v)
    {
        TssSdtShort tssr = new TssSdtShort();
        tssr.SetValue(v);
        return tssr;
    }

    // == 运算符
    public static bool operator ==(TssSdtShort a, TssSdtShort b)
    {
        // Object.Equals checks for null without invoking this overloaded operator again.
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
    public static bool operator !=(TssSdtShort a, TssSdtShort b)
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
    public static TssSdtShort operator ++(TssSdtShort v)
    {
        TssSdtShort ret = new TssSdtShort();
        if (v == null)
        {
            ret.SetValue(1);
        }
        else
        {
            Int16 value = v.GetValue();
            // In the default unchecked context, 32767 wraps to -32768.
            value++;
            ret.SetValue(value);
        }
        return ret;
    }

    // --x 运算符
    public static TssSdtShort operator --(TssSdtShort v)
    {
        TssSdtShort ret = new TssSdtShort();
        if (v == null)
        {
            // Null counts as 0, giving -1.
            ret.SetValue(-1);
        }
        else
        {
            Int16 value = v.GetValue();
            value--;
            ret.SetValue(value);
        }
        return ret;
    }
}
