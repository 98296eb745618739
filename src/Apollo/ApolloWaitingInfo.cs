/*
 * Parses queue status text of the form Pos=..&QueueLen=..&EstimateTime=.. into three unsigned
 * properties, overriding the ApolloStruct base.
 */
using System;

namespace Apollo
{
    public class ApolloWaitingInfo : ApolloStruct<ApolloWaitingInfo>
    {
        public uint Pos
        {
            get;
            set;
        }
        public uint QueueLen
        {
            get;
            set;
        }
        public uint EstimateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Unknown keys and items without '=' are ignored, and keys missing from the text keep
        /// their previous values; for example, "Pos=3&amp;QueueLen=10" leaves EstimateTime
        /// unchanged.
        /// </summary>
        public override ApolloWaitingInfo FromString(string src)
        {
            string[] items = src.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string item in items)
            {
                string[] kvs = item.Split(new char[] { '=' });
                if (kvs.Length > 1)
                {
                    if (kvs[0].CompareTo("Pos") == 0)
                    {
                        // uint.Parse throws on non-numeric, negative or too-large values, so one
                        // bad number aborts the rest of the parse.
                        this.Pos = uint.Parse(kvs[1]);
                    }
                    else if (kvs[0].CompareTo("QueueLen") == 0)
                    {
                        this.QueueLen = uint.Parse(kvs[1]);
                    }
                    else if (kvs[0].CompareTo("EstimateTime") == 0)
                    {
                        this.EstimateTime = uint.Parse(kvs[1]);
                    }
                }
            }
            return this;
        }
    }
}
