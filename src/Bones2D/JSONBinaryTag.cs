/*
 * Tags for JSON value kinds, numbered from Array = 1 upward.
 */
using System;
namespace Bones2D
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class,
        Value,
        IntValue,
        DoubleValue,
        BoolValue,
        FloatValue
    }
}
