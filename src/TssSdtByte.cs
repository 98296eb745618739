/*
 * Keeps a byte in memory only in masked form. TssSdtByteSlot XORs each new value with a new key
 * from TssSdtDataTypeFactory and writes it into the next cell of a ring array, and it reads back
 * only the current cell with the current key. TssSdtByte holds one slot and exposes it through
 * implicit conversions and operators, so callers use it like a plain byte. Increment and decrement
 * return a new object instead of changing their operand.
 */
using System;
using LitJson;

public class TssSdtByteSlot
{
    // value array
    private byte[] m_value;
    
    // xor 密钥
    private byte m_xor_key;
    
    // 存储在哪个位置？
    private int m_index;
    
    // 构造函数
    public TssSdtByteSlot()
    {
        m_value = new byte[TssSdtDataTypeFactory.GetValueArraySize()];
        // The modulo folds the random start into the array range, so the first write lands in the
        // cell after it.
        int random_start_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
        m_index = random_start_index;
    }
    
    // 新建 byte slot
    public static TssSdtByteSlot NewSlot(TssSdtByteSlot slot)
    {
        TssSdtByteSlot.CollectSlot(slot);
        TssSdtByteSlot newslot = new TssSdtByteSlot();
        return newslot;
    }

    private static void CollectSlot(TssSdtByteSlot slot)
    {
    }
    
    // 修改值
    public void SetValue(byte v)
    {
        // 重新生成随机 xor key
        m_xor_key = TssSdtDataTypeFactory.GetByteXORKey();
        
        // new 位置
        int index_new = m_index + 1;
        // Moves one cell per write and wraps: with a length of 4 and m_index 3, index_new is 4 and
        // resets to 0.
        if ((index_new == m_value.Length))
        {
            index_new = 0;
        }
        
        // 写入新的掩码值
        byte v_xor_encrypt = v; v_xor_encrypt ^= m_xor_key;
        m_value[index_new] = v_xor_encrypt;
        // The index moves only after the cell is written, so reads pair it with the key that
        // masked that cell; for example, v 5 with key 3 stores 6.
        m_index = index_new;
    }
    
    // 读取值
    public byte GetValue()
    {
        // 读取随机掩码值
        byte ret = m_value[m_index];
        // 去掉掩码
        ret ^= m_xor_key;
        // Only the current cell can be decoded, because older cells were masked with keys that
        // have since been replaced; a slot that was never set reads 0 ^ 0 = 0.
        return ret;
    }
}

public class TssSdtByte
{
    // slot
    private TssSdtByteSlot m_slot;
    
    // 构造函数
    public TssSdtByte()
    {
    }
    
    // 新建对象的工厂函数
    public static TssSdtByte NewTssSdtByte()
    {
        TssSdtByte obj = new TssSdtByte();
        obj.m_slot = TssSdtByteSlot.NewSlot(null);
        return obj;
    }
    
    // 基本操作
    private byte GetValue()
    {
        // 保证兼容
        if (m_slot == null)
        {
            // The slot is created lazily, so an object made with the plain constructor still works
            // and reads 0.
            m_slot = TssSdtByteSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    private void SetValue(byte v)
    {
        // 保证兼容
        if (m_slot == null)
        {
            m_slot = TssSdtByteSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        return GetValue().GetHashCode();
    }
    public override string ToString()
    {
        return String.Format("{0}", GetValue());
    }
    
    // 隐式类型转换 <-> byte
    public static implicit operator byte (TssSdtByte v)
    {
        // Null converts to 0 instead of throwing.
        if (v == null)
        {
            return (byte)0;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtByte(byte v)
    {
        TssSdtByte tssr = new TssSdtByte();
        tssr.SetValue(v);
        return tssr;
    }

    // ++x 运算符
    public static TssSdtByte operator ++(TssSdtByte v)
    {
        TssSdtByte ret = new TssSdtByte();
        if (v == null)
        {
            ret.SetValue(1);
        }
        else
        {
            byte value = v.GetValue();
            // Byte arithmetic wraps here, so 255 becomes 0.
            value++;
            ret.SetValue(value);
        }
        return ret;
    }

    // == 运算符
    public static bool operator ==(TssSdtByte a, TssSdtByte b)
    {
        // Null is tested with Object.Equals so these checks do not call this overloaded operator
        // again and recurse.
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
    public static bool operator !=(TssSdtByte a, TssSdtByte b)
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

    // --x 运算符
    public static TssSdtByte operator --(TssSdtByte v)
    {
        TssSdtByte ret = new TssSdtByte();
        if (v == null)
        {
            byte value = (byte)0;
            // 0 minus 1 wraps to 255, so decrementing null yields 255.
            value--;
            ret.SetValue(value);
        }
        else
        {
            byte value = v.GetValue();
            value--;
            ret.SetValue(value);
        }
        return ret;
    }
}
