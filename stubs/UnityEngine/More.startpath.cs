// Stand-in for the engine (UnityEngine 4.x API): members the start path calls that the stand-in
// lacked.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
