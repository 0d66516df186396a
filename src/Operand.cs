using System;

/// <summary>A typed value that <see cref="BinaryArithmetic"/> operates on.</summary>
public abstract class Operand
{
    /// <summary>Gets the type code of the held value.</summary>
    /// <returns>The type code of the held value.</returns>
    public abstract TypeCode GetValueTypeCode();

    /// <summary>Reads the value as a 32-bit signed integer, keeping the low bits of an integer value.</summary>
    /// <returns>The value as an <see cref="int"/>.</returns>
    public abstract int ToInt32();

    /// <summary>Reads the value as a 32-bit unsigned integer, keeping the low bits of an integer value.</summary>
    /// <returns>The value as a <see cref="uint"/>.</returns>
    public abstract uint ToUInt32();

    /// <summary>Reads the value as a 64-bit signed integer.</summary>
    /// <returns>The value as a <see cref="long"/>.</returns>
    public abstract long ToInt64();

    /// <summary>Reads the value as a 64-bit unsigned integer, keeping the bits of an integer value.</summary>
    /// <returns>The value as a <see cref="ulong"/>.</returns>
    public abstract ulong ToUInt64();

    /// <summary>Reads the value as a single-precision floating-point number.</summary>
    /// <returns>The value as a <see cref="float"/>.</returns>
    public abstract float ToSingle();

    /// <summary>Reads the value as a double-precision floating-point number.</summary>
    /// <returns>The value as a <see cref="double"/>.</returns>
    public abstract double ToDouble();

    /// <summary>Gets an operand whose floating-point reads see the same bits as an unsigned number.</summary>
    /// <returns>The unsigned reading of an integer operand, or this operand for any other.</returns>
    public abstract Operand ToUnsigned();
}
