/*
 * Two enums for marking stops. StopFlagImages picks a shape image, where -1 (None or NA) means no
 * image. StopFlags is a bit set of five check boxes whose values combine with |.
 */
using System;
using System.ComponentModel;

namespace SelviZa.Data.Enum
{
    public enum StopFlagImages
    {
        None = -1,
        Default = 0,
        Square = 1,
        Rectangle = 2,
        Triangle = 3,
        Circle = 4,
        Oval = 5,
        Trapezoid = 6,
        Pentagon = 7,
        Hexagon = 8,
        Octogon = 9,
        Star = 10,
        Diamond = 11,
        NA = None,
    }

    /// <summary>
    /// Each check box owns one bit, so CheckBox1 | CheckBox3 is 0x5. StopFlags_1 through
    /// StopFlags_8 name CheckBox1 to CheckBox4 by bit value, and CheckBox5 (0x10) has no other
    /// name.
    /// </summary>
    [Description("Stop Flags")]
    [Flags]
    public enum StopFlags
    {
        None = 0x0,

        CheckBox1 = 0x1,
        CheckBox2 = 0x2,
        CheckBox3 = 0x4,
        CheckBox4 = 0x8,
        CheckBox5 = 0x10,
        Flag1 = CheckBox1,
        Flag2 = CheckBox2,
        Flag3 = CheckBox3,
        Flag4 = CheckBox4,
        First = CheckBox1,
        Second = CheckBox2,
        Third = CheckBox3,
        Fourth = CheckBox4,
        StopFlags_1 = CheckBox1,
        StopFlags_2 = CheckBox2,
        StopFlags_4 = CheckBox3,
        StopFlags_8 = CheckBox4,
    }
}
