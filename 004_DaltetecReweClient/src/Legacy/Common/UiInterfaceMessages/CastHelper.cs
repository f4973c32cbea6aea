/*
 * Conversion helpers for values passed across the legacy COM interface.
 */
using System;
using System.Windows.Controls;

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    public static class CastHelper
    {
        /// <summary>
        /// A boxed short or int becomes an IntPtr of that value, e.g. (short)12 gives 12. Null, or
        /// any other type such as a long, gives IntPtr(-1).
        /// </summary>
        public static IntPtr CastHandle(object value)
        {
            int handle = -1;
            if (value != null)
            {
                Type t = value.GetType();
                if (t == typeof(short))
                {
                    handle = (short)value;
                }
                else if (t == typeof(int))
                {
                    handle = (int)value;
                }
            }
            return new IntPtr(handle);
        }

        public static int CastBoolToInt(bool value)
        {
            // True maps to -1 and false to 0, following the COM boolean convention.
            return value ? -1 : 0;
        }

        /// <summary>
        /// Compares the exact runtime type name. An int[] is copied into a new array of boxed
        /// values, an object[] is returned as the same instance, and any other type, including
        /// short[], gives null. A null obj throws NullReferenceException.
        /// </summary>
        public static object[] CastToObjectArray(object obj)
        {
            string type = obj.GetType().ToString();
            if (type == "System.Int32[]")
            {
                int[] intArray = (int[])obj;
                object[] objectArray = new object[intArray.Length];
                for (int i = 0; i < intArray.Length; i++)
                {
                    objectArray[i] = intArray[i];
                }
                return objectArray;
            }
            else if (type == "System.Object[]")
            {
                return (object[])obj;
            }
            else
            {
                return null;
            }
        }

    }
}
