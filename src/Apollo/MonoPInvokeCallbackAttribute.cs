/*
 * Declares a method-only attribute whose constructor accepts a Type and discards it.
 */
using System;

namespace Apollo
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute:Attribute
	{
		public MonoPInvokeCallbackAttribute(Type t)
		{}
	}
}
