/*
 * Keeps a UInt64 in memory only in masked form. TssSdtUlongSlot XORs each new value with a new
 * 64-bit key from TssSdtDataTypeFactory and writes it to the next cell of a ring array. It decodes
 * only the current cell with the current key. TssSdtUlong owns one slot and hides it behind
 * implicit conversions, comparisons and operators, and its increment and decrement return new
 * objects.
 */
using System;
using LitJson;

public class TssSdtUlongSlot
{
    // value array
    private UInt64[] m_value;
    
    // xor 密钥
    private UInt64 m_xor_key;
    
    // 存储在哪个位置？
    private int m_index;
    
    // 构造函数
    public TssSdtUlongSlot()
    {
        m_value = new UInt64[TssSdtDataTypeFactory.GetValueArraySize()];
        int random_start_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
        // The modulo folds the random start into range, so the first write goes to the next cell.
        m_index = random_start_index;
    }
    
    // 新建 UInt64 slot
    public static TssSdtUlongSlot NewSlot(TssSdtUlongSlot slot)
    {
        TssSdtUlongSlot.CollectSlot(slot);
        TssSdtUlongSlot newslot = new TssSdtUlongSlot();
        return newslot;
    }
    
    private static void CollectSlot(TssSdtUlongSlot slot)
    {
    }
    
    // 修改值
    public void SetValue(UInt64 v)
    {
    	// 重新生成随机 xor key
		m_xor_key = TssSdtDataTypeFactory.GetUlongXORKey();
		
        // new 位置
        int index_new = m_index + 1;
        // Steps one cell per write; at length 4 and m_index 3, index_new 4 wraps to 0.
        if ((index_new == m_value.Length))
        {
            index_new = 0;
        }
        
        // 写入新的掩码值
        m_value[index_new] = v ^ m_xor_key;
        // The key changes first, then the cell, then the index, so m_index keeps pointing at a
        // cell masked with the current key; for example, v 10 with key 6 stores 12, and 12 ^ 6 is
        // 10.
        m_index = index_new;
    }

    // 读取值
    public UInt64 GetValue()
    {
        // 读取随机掩码值
        UInt64 ret = m_value[m_index];
        // 去掉掩码
        ret = ret ^ m_xor_key;
        // Older cells used keys that have been replaced and cannot be decoded; a slot that was
        // never set reads 0 ^ 0 = 0.
        return ret;
    }
}

public class TssSdtUlong
{
    // slot
    private TssSdtUlongSlot m_slot;
    
    // 构造函数
    public TssSdtUlong()
    {
    }
    
    // 新建对象的工厂函数
    public static TssSdtUlong NewTssSdtUlong()
    {
        TssSdtUlong obj = new TssSdtUlong();
        obj.m_slot = TssSdtUlongSlot.NewSlot(null);
        return obj;
    }
    
    // 基本操作
    private UInt64 GetValue()
    {
        // 保证兼容
        if (m_slot == null)
        {
            // The slot is made lazily, so an instance from the plain constructor can be used.
            m_slot = TssSdtUlongSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    private void SetValue(UInt64 v)
    {
        // 保证兼容
        if (m_slot == null)
        {
            m_slot = TssSdtUlongSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        // Hashing the unmasked value makes equal values hash alike.
        return GetValue().GetHashCode();
    }
    public override string ToString()
    {
        return String.Format("{0}", GetValue());
    }
    
    // 隐式类型转换 <-> UInt64
    public static implicit operator UInt64 (TssSdtUlong v)
    {
        if (v == null)
        {
            // Null converts to 0.
            return (UInt64)0;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtUlong(UInt64 v)
    {
        TssSdtUlong tssr = new TssSdtUlong();
        tssr.SetValue(v);
        return tssr;
    }

    // == 运算符
    public static bool operator ==(TssSdtUlong a, TssSdtUlong b)
    {
        // Object.Equals checks for null without re-entering this overloaded operator.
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
    public static bool operator !=(TssSdtUlong a, TssSdtUlong b)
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
    public static TssSdtUlong operator ++(TssSdtUlong v)
    {
        TssSdtUlong ret = new TssSdtUlong();
        if (v == null)
        {
            ret.SetValue(1);
        }
        else
        {
            UInt64 value = v.GetValue();
            // UInt64.MaxValue wraps to 0 here.
            value++;
            ret.SetValue(value);
        }
        return ret;
    }

    // --x 运算符
    public static TssSdtUlong operator --(TssSdtUlong v)
    {
        TssSdtUlong ret = new TssSdtUlong();
        if (v == null)
        {
            UInt64 value = (UInt64)0;
			// 0 minus 1 wraps to UInt64.MaxValue, so decrementing null yields
			// 18446744073709551615.
			value--;
            ret.SetValue(value);
        }
        else
        {
            UInt64 value = v.GetValue();
            value--;
            ret.SetValue(value);
        }
        return ret;
    }
}
