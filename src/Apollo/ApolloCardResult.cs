/*
 * Parses a flat string of Key=Value pairs joined by '&' into the card query result fields, then
 * returns the same instance. Platform and Result are parsed as integers and cast to enums, while
 * Desc, OpenId and CardList are copied as text. ExtInfo holds a nested list: it goes through
 * ApolloStringParser.ReplaceApolloString, is split on commas, and each item is parsed again as
 * key=...&value=... pairs into a dictionary. Unknown keys and segments without '=' are ignored.
 */
using System;
using System.Collections.Generic;

namespace Apollo
{
    /**
     * 卡券查询结果 
     * 
     * @field platform 平台
     * @field result 操作结果（成功或者失败）
     * @field drescription 详细描述信息
	 * @field openId    调用QQ授权登录并且成功执行了CheckLoginStatus所返回的openid
     * @field cardList  卡券列表的json串
     * @field extInfo 若非空数组则返回用户定义的扩展信息
     *
     * @since	V2.4
     *
     * @note    虚拟类,不对外导出
     */
    public class ApolloCardResult:ApolloStruct<ApolloCardResult>
    {
        public override ApolloCardResult FromString(string src)
        {
            string[] keyValues = src.Split(new char[] { '&' });

            foreach (string keyValue in keyValues)
            {
                // Only the text between the first and second '=' becomes the value, so a raw '='
                // inside a value cuts it short. A segment with no '=' gives one element and is
                // skipped below.
                string[] values = keyValue.Split(new char[] { '=' });

                if (values.Length > 1)
                {
                    if (values[0].CompareTo("Platform") == 0)
                    {
                        // int.Parse throws on an empty or non-numeric value, which stops the whole
                        // parse and leaves any earlier fields already set.
                        platform = (ApolloPlatform)(int.Parse(values[1]));
                    }
                    else if (values[0].CompareTo("Result") == 0)
                    {
                        result = (ApolloResult)(int.Parse(values[1]));
                    }
                    else if (values[0].CompareTo("Desc") == 0)
                    {
                        drescription = values[1];
                    }
                    else if (values[0].CompareTo("OpenId") == 0)
                    {
                        openId = values[1];
                    }
                    else if (values[0].CompareTo("CardList") == 0)
                    {
                        cardList = values[1];
                    }
                    else if (values[0].CompareTo("ExtInfo") == 0)
                    {
                        // A new dictionary replaces any earlier one, and it stays empty when the
                        // ExtInfo value is empty.
                        extInfo = new Dictionary<string, string>();                     
                        //对数据进行解码
                        if (!string.IsNullOrEmpty(values[1]))
						{
                            string decodeString = ApolloStringParser.ReplaceApolloString(values[1]);
                            string[] splitArray = decodeString.Split(new char[] { ',' });
                            foreach (string str in splitArray)
						    {
                                string keyPair = ApolloStringParser.ReplaceApolloString(str);
                                string[] dpkeyValuePairArray = keyPair.Split(new char[] { '&' });
                                // Both start empty, so an item that lacks a key or a value is
                                // stored with empty strings. For example, "key=lvl&value=3" yields
                                // lvl -> 3, while "value=3" yields an empty key.
                                string key = string.Empty, value = string.Empty;
                                foreach (string dpkeystr in dpkeyValuePairArray)
                                {
                                    string[] dpkeyValuePair = dpkeystr.Split(new char[] { '=' });
                                    if (dpkeyValuePair.Length > 1)
                                    {
                                        if (dpkeyValuePair[0].CompareTo("key") == 0)
                                        {
                                            key = dpkeyValuePair[1];
                                        }
                                        else if (dpkeyValuePair[0].CompareTo("value") == 0)
                                        {
                                            value = dpkeyValuePair[1];
                                        }
                                    }
                                }
                                // Dictionary.Add throws on a repeated key, and that includes two
                                // items that both lack a key.
                                extInfo.Add(key,value);
						    }
						}
                        
                    }
                }
            }
            // The instance is filled in place, so any field whose key is absent keeps its previous
            // value.
            return this;
        }

        /** 微信 or WQQ or QQ */
        public ApolloPlatform platform;
        /** 需要拉起的客户端是否安装 */
        public ApolloResult result;
        /** 如果请求错误,将返回错误码 */
        public string drescription;

	    public string openId;
        public string cardList;
        public Dictionary<string,string> extInfo;
    }
}
