using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using MiniJSON;

namespace ValviDor.Exchange
{
    /// <summary>
    /// The player's registration details for voucher prizes. The server keeps them as the Base64
    /// of their JSON text.
    /// </summary>
    public class PersonalInfo
    {
        /// <summary>
        /// Which detail a prize needs: a real prize the whole record, a phone top-up the phone
        /// number, Q coins the QQ number.
        /// </summary>
        public enum Type
        {
            Real = 0,
            Phone = 1,
            QQ = 2,
        }

        public string Phone = string.Empty;
        public string QQNum = string.Empty;
        public string IDCard = string.Empty;

        public string GetBase64()
        {
            var fields = new Dictionary<string, object>();
            fields["phone"] = Phone;
            fields["qq"] = QQNum;
            fields["idcard"] = IDCard;
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Json.Serialize(fields)));
        }

        /// <summary>
        /// Throws on text that is not Base64 of a JSON object.
        /// </summary>
        public static PersonalInfo FromBase64(string code)
        {
            var fields = (Dictionary<string, object>)Json.Deserialize(Encoding.UTF8.GetString(Convert.FromBase64String(code)));
            var info = new PersonalInfo();
            info.Phone = (string)fields["phone"];
            info.QQNum = (string)fields["qq"];
            info.IDCard = (string)fields["idcard"];
            return info;
        }

        public static class Validator
        {
            public static bool EmptyTrimmed(string text)
            {
                return text == null || text.Trim().Length == 0;
            }

            // A mainland mobile number: 11 digits starting with 1.
            public static bool Phone(string text)
            {
                return Regex.IsMatch(text.Trim(), @"^1\d{10}$");
            }

            // A QQ number: 5 to 11 digits, not starting with 0.
            public static bool QQNum(string text)
            {
                return Regex.IsMatch(text.Trim(), @"^[1-9]\d{4,10}$");
            }
        }
    }
}
