/*
 * Builds a boxed pointer operand and sample integer and floating-point operands, sends each
 * through one operation, and prints each result read back at its own width.
 */
using System;
using System.Reflection;

/// <summary>Runs each of <see cref="BinaryArithmetic"/>'s four operations once and prints the results.</summary>
public static unsafe class Program
{
    /// <summary>Entry point.</summary>
    public static void Main()
    {
        var arithmetic = new BinaryArithmetic();
        // The pointer type is given twice: once so Pointer.Box can box the address, and once for
        // PointerValue to keep.
        var pointer = new PointerValue(Pointer.Box((void*)0x2000, typeof(int*)), typeof(int*));

        // Per the tests, this yields a pointer at 0x1FF0.
        var difference = arithmetic.SubtractOperands(pointer, new Int32Value(0x10), checkOverflow: true, isUnsigned: false);
        Console.WriteLine($"(int*)0x2000 - 0x10 = 0x{difference.ToUInt64():X}");
        Console.WriteLine($"6 * 7 = {arithmetic.MultiplyOperands(new Int32Value(6), new Int32Value(7), true, false).ToInt32()}");
        Console.WriteLine($"7.5 / 2.5 = {arithmetic.DivideOperands(new DoubleValue(7.5), new DoubleValue(2.5), false).ToDouble()}");
        // The remainder takes the dividend's sign, so this prints -1.
        Console.WriteLine($"-7 % 3 = {arithmetic.RemainderOperands(new Int64Value(-7), new Int64Value(3), false).ToInt64()}");
    }
}
