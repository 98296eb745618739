/*
 * Parses and orders version strings of the form X.Y.Z with optional alphanumeric suffix tokens.
 * The constructor extracts three numbers and splits any remaining text into tokens. CompareTo
 * holds the ordering that Equals, the operators and the numeric-aware GetHashCode all build on.
 * ToString writes the parts back in a normalised form.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

public sealed class Ver0 : IComparable, IFormattable
{
    private int[]       _xyz;
    private string[]    _suffix;

    public Ver0(string s)
    {
        // This is anchored at the start, after optional whitespace, but not at the end, so
        // trailing text becomes suffix material. Very long digit runs overflow in int.Parse.
        Regex   r = new Regex(@"^\s*(\d+)\.(\d+)\.(\d+)");
        Match   m = r.Match(s);

        if ( m.Success )
        {
            _xyz = new int[3];
            for ( int i = 0; i < 3; ++i )
            {
                _xyz[i] = int.Parse(m.Groups[i + 1].Value);
            }
        }
        else
        {
            throw new ArgumentException("X.Y.Z part is illegal");
        }

        string  rest = s.Substring(m.Index + m.Length);
        // Each run of letters or digits is one token, and separators are dropped. For example,
        // "1.2.3-beta.4" gives the tokens beta and 4, and ToString writes it back as 1.2.3-beta-4.
        Regex   r2 = new Regex(@"[0-9A-Za-z]+");

        MatchCollection mc = r2.Matches(rest);
        _suffix = new string[mc.Count];
        for ( int i = 0; i < _suffix.Length; ++i )
        {
            _suffix[i] = mc[i].Value;
        }
    }

    public int X { get { return _xyz[0]; } }
    public int Y { get { return _xyz[1]; } }
    public int Z { get { return _xyz[2]; } }

    public int VersionCode
    {
        get
        {
            // For example, Current (3.9.33) gives 30000 + 9000 + 330 = 39330.
            return 10000 * X + 1000 * Y + 10 * Z;
        }
    }

    public int SuffixCount
    {
        get
        {
            return _suffix.Length;
        }
    }

    public string Suffix(int index)
    {
        if ( index < 0 || index >= _suffix.Length )
        {
            throw new ArgumentOutOfRangeException();
        }

        return _suffix[index];
    }

    public static Ver0 Current
    {
        get
        {
            // A new instance is built on every access.
            return new Ver0("3.9.33");
        }
    }

    public int CompareTo(object obj)
    {
        if ( null == obj )
        {
            return 1;
        }

        Ver0    ver = obj as Ver0;
        if ( null == ver )
        {
            throw new ArgumentException("Object is not a Version");
        }

        if ( X != ver.X )
        {
            return X.CompareTo(ver.X);
        }

        if ( Y != ver.Y )
        {
            return Y.CompareTo(ver.Y);
        }

        if ( Z != ver.Z )
        {
            return Z.CompareTo(ver.Z);
        }

        // Tokens are compared pairwise, numerically when both parse as ints and as strings
        // otherwise. If the shared tokens match, the version with fewer tokens is smaller, so
        // 1.2.3 sorts before 1.2.3-rc.
        int     j = Math.Min(SuffixCount, ver.SuffixCount);
        for ( int i = 0; i < j; ++i )
        {
            int x;
            int y;

            bool    b1 = int.TryParse(Suffix(i), out x);
            bool    b2 = int.TryParse(ver.Suffix(i), out y);

            if ( b1 && true == b2 )
            {
                if ( x != y )
                {
                    return x.CompareTo(y);
                }
            }
            else
            {
                if ( Suffix(i) != ver.Suffix(i) )
                {
                    return Suffix(i).CompareTo(ver.Suffix(i));
                }
            }
        }

        return SuffixCount.CompareTo(ver.SuffixCount);
    }

    public override bool Equals(object obj)
    {
        if ( ReferenceEquals(this, obj) )
        {
            return true;
        }

        Ver0    ver = obj as Ver0;
        if ( null == ver )
        {
            return false;
        }

        return CompareTo(ver) == 0;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            int h = (X * 31 + Y) * 31 + Z;
            for ( int i = 0; i < _suffix.Length; ++i )
            {
                int n;
                // Numeric tokens hash by their parsed value, so "01" and "1" hash alike, just as
                // CompareTo treats them as equal.
                h = h * 31 + (int.TryParse(_suffix[i], out n) ? n : _suffix[i].GetHashCode());
            }

            return h;
        }
    }

    public override string ToString()
    {
        StringBuilder   sb = new StringBuilder();

        sb.AppendFormat("{0}.{1}.{2}", _xyz[0], _xyz[1], _xyz[2]);
        for ( int i = 0; i < _suffix.Length; ++i )
        {
            sb.Append("-");
            sb.Append(_suffix[i]);
        }

        return sb.ToString();
    }

    public string ToString(string format)
    {
        return ToString();
    }

    public string ToString(string format, IFormatProvider provider)
    {
        return ToString();
    }

    public static bool operator==(Ver0 a, Ver0 b)
    {
        if ( ReferenceEquals(a, b) )
        {
            return true;
        }

        if ( null == a || null == b )
        {
            return false;
        }

        return a.CompareTo(b) == 0;
    }

    public static bool operator!=(Ver0 a, Ver0 b)
    {
        return ! (a == b);
    }

    /// <summary>
    /// A null operand counts as the smallest value. Here &gt; and &gt;= are derived as the
    /// negations of &lt;= and &lt;.
    /// </summary>
    public static bool operator<(Ver0 a, Ver0 b)
    {
        if ( ReferenceEquals(a, b) )
        {
            return false;
        }

        if ( null == a )
        {
            return true;
        }

        if ( null == b )
        {
            return false;
        }

        return a.CompareTo(b) < 0;
    }

    public static bool operator>(Ver0 a, Ver0 b)
    {
        return ! (a <= b);
    }

    public static bool operator<=(Ver0 a, Ver0 b)
    {
        if ( ReferenceEquals(a, b) )
        {
            return true;
        }

        if ( null == a )
        {
            return true;
        }

        if ( null == b )
        {
            return false;
        }

        return a.CompareTo(b) <= 0;
    }

    public static bool operator>=(Ver0 a, Ver0 b)
    {
        return ! (a < b);
    }
}
