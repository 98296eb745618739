/*
 * Generic base whose FromString returns default(T) unless a subclass overrides it.
 */
using System;

namespace Apollo
{
    public class ApolloStruct<T> : MarshalByRefObject
    {
        public virtual T FromString(string src)
        {
            return default(T);
        }
    }
}
