/*
 * Keeps a float in memory only in encoded form. TssSdtFloatSlot holds encoded 32-bit words in a
 * ring array, takes a new byte key on every write and leaves encoding and decoding to
 * TssSdtDataTypeFactory. TssSdtFloat owns one slot and exposes it through implicit conversions,
 * comparisons and operators. Each read decodes the current cell with the current key, and
 * increment or decrement returns a new object, leaving the operand untouched.
 */
using System;
using LitJson;

public class TssSdtFloatSlot
{
    // value array
    private UInt32[] m_value;
    
    // xor 密钥
    private byte m_xor_key;
    
    // 存储在哪个位置？
    private int m_index;
    
    // 构造函数
    public TssSdtFloatSlot()
    {
        m_value = new UInt32[TssSdtDataTypeFactory.GetValueArraySize()];
        int random_start_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
        // The modulo folds the random start into range, and SetValue writes to the cell after it.
        m_index = random_start_index;
    }
    
    // 新建 float slot
    public static TssSdtFloatSlot NewSlot(TssSdtFloatSlot slot)
    {
        TssSdtFloatSlot.CollectSlot(slot);
        TssSdtFloatSlot newslot = new TssSdtFloatSlot();
        return newslot;
    }
    
    private static void CollectSlot(TssSdtFloatSlot slot)
    {
    }
    
    // 修改值
    public void SetValue(float v)
    {
        // 重新生成随机 xor key
        m_xor_key = TssSdtDataTypeFactory.GetByteXORKey();
        
        // new 位置
        int index_new = m_index + 1;
        // Advance one cell and wrap: with length 4 and m_index 3, index_new becomes 0.
        if ((index_new == m_value.Length))
        {
            index_new = 0;
        }
        
        // 写入新的掩码值
        m_value[index_new] = TssSdtDataTypeFactory.GetFloatEncValue(v, m_xor_key);
        
        // m_index is updated only after the new word is stored, so GetValue pairs this cell with
        // the key that encoded it.
        m_index  = index_new;
    }

    // 读取值
    public float GetValue()
    {
        // 读取随机掩码值
        UInt32 value_enc = m_value[m_index];

        // 去掉掩码
        float ret = TssSdtDataTypeFactory.GetFloatDecValue(value_enc, m_xor_key);
        
        // Older cells hold words encoded with keys that have been replaced, so only the latest
        // value can be recovered.
        return ret;
    }
}

public class TssSdtFloat
{
    // slot
    private TssSdtFloatSlot m_slot;
    
    // 构造函数
    public TssSdtFloat()
    {
    }
    
    // 新建对象的工厂函数
    public static TssSdtFloat NewTssSdtFloat()
    {
        TssSdtFloat obj = new TssSdtFloat();
        obj.m_slot = TssSdtFloatSlot.NewSlot(null);
        return obj;
    }
    
    // 基本操作
    private float GetValue()
    {
        // 保证兼容
        if (m_slot == null)
        {
            // The slot is created on first use, so an instance from the plain constructor can
            // still read and write.
            m_slot = TssSdtFloatSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    private void SetValue(float v)
    {
        // 保证兼容
        if (m_slot == null)
        {
            m_slot = TssSdtFloatSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        // Hashing the decoded float makes equal values hash alike, whatever their masks.
        return GetValue().GetHashCode();
    }
    public override string ToString()
    {
        return String.Format("{0}", GetValue());
    }
    
    // 隐式类型转换 <-> float
    public static implicit operator float (TssSdtFloat v)
    {
        if (v == null)
        {
            // Null reads as 0 rather than throwing.
            return (float)0.0f;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtFloat(float v)
    {
        TssSdtFloat tssr = new TssSdtFloat();
        tssr.SetValue(v);
        return tssr;
    }

    // == 运算符
    public static bool operator ==(TssSdtFloat a, TssSdtFloat b)
    {
        // Object.Equals checks for null without calling this overloaded operator recursively.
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
    public static bool operator !=(TssSdtFloat a, TssSdtFloat b)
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
    public static TssSdtFloat operator ++(TssSdtFloat v)
    {
        TssSdtFloat ret = new TssSdtFloat();
        if (v == null)
        {
            ret.SetValue(1);
        }
        else
        {
            float value = v.GetValue();
            // Float increment adds 1.0, so a value such as 1.5 becomes 2.5 in the returned object.
            value++;
            ret.SetValue(value);
        }
        return ret;
    }

    // --x 运算符
    public static TssSdtFloat operator --(TssSdtFloat v)
    {
        TssSdtFloat ret = new TssSdtFloat();
        if (v == null)
        {
            // Null is treated as 0, so the result is -1.
            ret.SetValue(-1);
        }
        else
        {
            float value = v.GetValue();
            value--;
            ret.SetValue(value);
        }
        return ret;
    }
}
