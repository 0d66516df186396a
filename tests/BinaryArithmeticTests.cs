using System;
using System.Reflection;
using Xunit;

/// <summary>Tests of <see cref="BinaryArithmetic"/>'s four operations.</summary>
public unsafe class BinaryArithmeticTests
{
    /// <summary>The instance under test.</summary>
    private readonly BinaryArithmetic arithmetic = new BinaryArithmetic();

    /// <summary>Makes a <see cref="PointerValue"/> of type <c>int*</c> at <paramref name="address"/>.</summary>
    private static PointerValue IntPointer(long address) =>
        new PointerValue(Pointer.Box((void*)address, typeof(int*)), typeof(int*));

    /// <summary>A pointer minus an offset is a pointer of the same type at the lower address.</summary>
    [Fact]
    public void SubtractsOffsetFromPointer()
    {
        var result = arithmetic.SubtractOperands(IntPointer(0x2000), new Int32Value(0x10), true, false);

        var pointer = Assert.IsType<PointerValue>(result);
        Assert.Equal(typeof(int*), pointer.GetPointerType());
        Assert.Equal(0x1FF0UL, pointer.ToUInt64());
        Assert.Equal(-3, arithmetic.SubtractOperands(new Int32Value(4), new Int32Value(7), true, false).ToInt32());
    }

    /// <summary>Multiplication of integers, and of two floats in float.</summary>
    [Fact]
    public void Multiplies()
    {
        Assert.Equal(42L, arithmetic.MultiplyOperands(new Int64Value(6), new Int32Value(7), true, false).ToInt64());
        Assert.Equal(TypeCode.Single, arithmetic.MultiplyOperands(new SingleValue(1.5f), new SingleValue(2f), false, false).GetValueTypeCode());
    }

    /// <summary>Division of integers, and of an integer by a float.</summary>
    [Fact]
    public void Divides()
    {
        Assert.Equal(-4, arithmetic.DivideOperands(new Int32Value(-8), new Int32Value(2), false).ToInt32());
        var quotient = arithmetic.DivideOperands(new Int32Value(7), new DoubleValue(2), false);
        Assert.Equal(TypeCode.Double, quotient.GetValueTypeCode());
        Assert.Equal(3.5, quotient.ToDouble());
    }

    /// <summary>The remainder takes the sign of the dividend.</summary>
    [Fact]
    public void TakesRemainder()
    {
        Assert.Equal(-1L, arithmetic.RemainderOperands(new Int64Value(-7), new Int64Value(3), false).ToInt64());
    }

    /// <summary>Checked integer overflow throws where unchecked wraps.</summary>
    [Fact]
    public void CheckedOverflowThrowsWhereUncheckedWraps()
    {
        Assert.Throws<OverflowException>(() => arithmetic.SubtractOperands(new Int32Value(int.MinValue), new Int32Value(1), true, false));
        Assert.Equal(int.MaxValue, arithmetic.SubtractOperands(new Int32Value(int.MinValue), new Int32Value(1), false, false).ToInt32());
        Assert.Throws<OverflowException>(() => arithmetic.SubtractOperands(new Int32Value(1), new Int32Value(2), true, true));
        Assert.Equal(-1, arithmetic.SubtractOperands(new Int32Value(1), new Int32Value(2), false, true).ToInt32());
        Assert.Throws<OverflowException>(() => arithmetic.MultiplyOperands(new Int32Value(46341), new Int32Value(46341), true, false));
        Assert.Equal(-2147479015, arithmetic.MultiplyOperands(new Int32Value(46341), new Int32Value(46341), false, false).ToInt32());
        Assert.Throws<OverflowException>(() => arithmetic.MultiplyOperands(new Int64Value(1L << 32), new Int64Value(1L << 32), true, true));
    }

    /// <summary>A zero integer divisor throws in division and remainder.</summary>
    [Fact]
    public void ZeroIntegerDivisorThrows()
    {
        Assert.Throws<DivideByZeroException>(() => arithmetic.DivideOperands(new Int64Value(1), new Int64Value(0), false));
        Assert.Throws<DivideByZeroException>(() => arithmetic.RemainderOperands(new Int32Value(1), new Int32Value(0), true));
    }

    /// <summary>Operand types that an operation has no case for are rejected.</summary>
    [Fact]
    public void OperandTypeWithNoCaseThrows()
    {
        Assert.Throws<InvalidOperationException>(() => arithmetic.MultiplyOperands(IntPointer(0x2000), new Int32Value(2), false, false));
        Assert.Throws<InvalidOperationException>(() => arithmetic.RemainderOperands(new DoubleValue(7), new DoubleValue(3), false));
    }

    /// <summary>The unsigned flag reads the same bits as an unsigned number, for integer and float results.</summary>
    [Fact]
    public void UnsignedReadingSeesTheSameBits()
    {
        Assert.Equal(0x7FFFFFFC, arithmetic.DivideOperands(new Int32Value(-8), new Int32Value(2), true).ToInt32());
        Assert.Equal(-1, arithmetic.RemainderOperands(new Int32Value(-7), new Int32Value(3), false).ToInt32());
        Assert.Equal(0, arithmetic.RemainderOperands(new Int32Value(-7), new Int32Value(3), true).ToInt32());
        Assert.Equal(4294967295f, arithmetic.SubtractOperands(new Int32Value(-1), new SingleValue(0), false, true).ToSingle());
        Assert.Equal(18446744073709551615d, arithmetic.SubtractOperands(new Int64Value(-1), new DoubleValue(0), false, true).ToDouble());
    }
}
