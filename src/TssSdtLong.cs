/*
 * Wraps an Int64 so that its value is held by a TssSdtLongSlot rather than in a plain field.
 * Implicit conversions, comparisons, increment and decrement route every read and write through
 * that slot. The arithmetic operators return new objects and leave the operand unchanged.
 */
using System;
using LitJson;

public class TssSdtLong
{
    // slot
    private TssSdtLongSlot m_slot;
    
    // 构造函数
    public TssSdtLong()
    {
    }
    
    // 新建对象的工厂函数
    public static TssSdtLong NewTssSdtLong()
    {
        TssSdtLong obj = new TssSdtLong();
        // The factory attaches a slot up front, unlike the plain constructor, which leaves it for
        // GetValue or SetValue to create.
        obj.m_slot = TssSdtLongSlot.NewSlot(null);
        return obj;
    }
    
    // 基本操作
    private Int64 GetValue()
    {
        // 保证兼容
        if (m_slot == null)
        {
            // The slot is created on first use, so an instance from the plain constructor can
            // still be read or written.
            m_slot = TssSdtLongSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    private void SetValue(Int64 v)
    {
        // 保证兼容
        if (m_slot == null)
        {
            m_slot = TssSdtLongSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        // The hash is taken from the unwrapped value, so equal longs hash alike.
        return GetValue().GetHashCode();
    }
    public override string ToString()
    {
        return String.Format("{0}", GetValue());
    }
    
    // 隐式类型转换 <-> Int64
    public static implicit operator Int64 (TssSdtLong v)
    {
        if (v == null)
        {
            // Null converts to 0 rather than throwing.
            return (Int64)0;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtLong(Int64 v)
    {
        TssSdtLong tssr = new TssSdtLong();
        tssr.SetValue(v);
        return tssr;
    }

    // == 运算符
    public static bool operator ==(TssSdtLong a, TssSdtLong b)
    {
        // Object.Equals tests for null without re-entering this overloaded ==, which would
        // recurse.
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
    public static bool operator !=(TssSdtLong a, TssSdtLong b)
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
    public static TssSdtLong operator ++(TssSdtLong v)
    {
        TssSdtLong ret = new TssSdtLong();
        if (v == null)
        {
            ret.SetValue(1);
        }
        else
        {
            Int64 value = v.GetValue();
            // Int64 wraps in an unchecked context, so Int64.MaxValue becomes Int64.MinValue.
            value++;
            ret.SetValue(value);
        }
        return ret;
    }

    // --x 运算符
    public static TssSdtLong operator --(TssSdtLong v)
    {
        TssSdtLong ret = new TssSdtLong();
        if (v == null)
        {
            // Null is taken as 0, so the result is -1; incrementing null likewise gives 1.
            ret.SetValue(-1);
        }
        else
        {
            Int64 value = v.GetValue();
            value--;
            ret.SetValue(value);
        }
        return ret;
    }
}
