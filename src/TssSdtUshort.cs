/*
 * Keeps a UInt16 in memory only in masked form. TssSdtUshortSlot XORs each new value with a new
 * 16-bit key from TssSdtDataTypeFactory and stores it in the next cell of a ring array. It decodes
 * only the current cell with the current key. TssSdtUshort owns one slot behind implicit
 * conversions, comparisons and operators, and its increment and decrement produce new objects
 * rather than changing the operand.
 */
using System;
using LitJson;

public class TssSdtUshortSlot
{
    // value array
    private UInt16[] m_value;
    
    // xor 密钥
    private UInt16 m_xor_key;
    
    // 存储在哪个位置？
    private int m_index;
    
    // 构造函数
    public TssSdtUshortSlot()
    {
        m_value = new UInt16[TssSdtDataTypeFactory.GetValueArraySize()];
        int random_start_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
        // The modulo places the random start inside the array, and SetValue writes to the cell
        // after it.
        m_index = random_start_index;
    }
    
    // 新建 UInt16 slot
    public static TssSdtUshortSlot NewSlot(TssSdtUshortSlot slot)
    {
        TssSdtUshortSlot.CollectSlot(slot);
        TssSdtUshortSlot newslot = new TssSdtUshortSlot();
        return newslot;
    }
    
    private static void CollectSlot(TssSdtUshortSlot slot)
    {
    }
    
    // 修改值
    public void SetValue(UInt16 v)
    {
        // 重新生成随机 xor key
        m_xor_key = TssSdtDataTypeFactory.GetUshortXORKey();
        
        // new 位置
        int index_new = m_index + 1;
        // Advance and wrap: at length 4 and m_index 3, index_new becomes 0.
        if ((index_new == m_value.Length))
        {
            index_new = 0;
        }
        
        // 写入新的掩码值
        UInt16 v_xor_encrypt = v; v_xor_encrypt ^= m_xor_key;
        m_value[index_new] = v_xor_encrypt;
        // The index changes only after the write, so reads pair it with the matching key; for
        // example, v 9 with key 12 stores 5, and 5 ^ 12 is 9.
        m_index = index_new;
    }

    // 读取值
    public UInt16 GetValue()
    {
        // 读取随机掩码值
        UInt16 ret = m_value[m_index];
        // 去掉掩码
        ret ^= m_xor_key;
        // Cells from earlier writes were masked with keys that have been replaced, so only the
        // latest value can be recovered; a slot that was never set reads 0.
        return ret;
    }
}

public class TssSdtUshort
{
    // slot
    private TssSdtUshortSlot m_slot;
    
    // 构造函数
    public TssSdtUshort()
    {
    }
    
    // 新建对象的工厂函数
	public static TssSdtUshort NewTssSdtUshort()
    {
		TssSdtUshort obj = new TssSdtUshort();
        obj.m_slot = TssSdtUshortSlot.NewSlot(null);
        return obj;
    }
    
    // 基本操作
    private UInt16 GetValue()
    {
        // 保证兼容
        if (m_slot == null)
        {
            // The slot is created lazily, so an instance from the plain constructor still works
            // and reads 0.
            m_slot = TssSdtUshortSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    private void SetValue(UInt16 v)
    {
        // 保证兼容
        if (m_slot == null)
        {
            m_slot = TssSdtUshortSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        // The hash uses the unmasked value, so equal values hash alike.
        return GetValue().GetHashCode();
    }
    public override string ToString()
    {
        return String.Format("{0}", GetValue());
    }
    
    // 隐式类型转换 <-> UInt16
	public static implicit operator UInt16 (TssSdtUshort v)
    {
        if (v == null)
        {
            // Null converts to 0.
            return (UInt16)0;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtUshort(UInt16 v)
    {
		TssSdtUshort tssr = new TssSdtUshort();
        tssr.SetValue(v);
        return tssr;
    }

    // == 运算符
	public static bool operator ==(TssSdtUshort a, TssSdtUshort b)
    {
        // Null is tested through Object.Equals so that this overloaded operator is not called
        // recursively.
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
	public static bool operator !=(TssSdtUshort a, TssSdtUshort b)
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
	public static TssSdtUshort operator ++(TssSdtUshort v)
    {
		TssSdtUshort ret = new TssSdtUshort();
        if (v == null)
        {
            ret.SetValue(1);
        }
        else
        {
            UInt16 value = v.GetValue();
            // 65535 wraps to 0 here.
            value++;
            ret.SetValue(value);
        }
        return ret;
    }

    // --x 运算符
	public static TssSdtUshort operator --(TssSdtUshort v)
    {
		TssSdtUshort ret = new TssSdtUshort();
        if (v == null)
        {
            UInt16 value = (UInt16)0;
			// 0 minus 1 wraps to 65535, so decrementing null yields 65535.
			value--;
            ret.SetValue(value);
        }
        else
        {
            UInt16 value = v.GetValue();
            value--;
            ret.SetValue(value);
        }
        return ret;
    }
}
