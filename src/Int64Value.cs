using System;

/// <summary>An operand holding a 64-bit signed integer.</summary>
public class Int64Value : Operand
{
    /// <summary>The held value.</summary>
    private readonly long value;

    /// <summary>Whether floating-point reads see the bits as an unsigned number.</summary>
    private readonly bool isUnsigned;

    /// <summary>Initializes a new instance holding <paramref name="value"/>.</summary>
    /// <param name="value">The held value.</param>
    public Int64Value(long value)
        : this(value, false)
    {
    }

    /// <summary>Initializes a new instance holding <paramref name="value"/> with the given reading.</summary>
    /// <param name="value">The held value.</param>
    /// <param name="isUnsigned">Whether floating-point reads see the bits as an unsigned number.</param>
    private Int64Value(long value, bool isUnsigned)
    {
        this.value = value;
        this.isUnsigned = isUnsigned;
    }

    /// <inheritdoc/>
    public override TypeCode GetValueTypeCode() => TypeCode.Int64;

    /// <inheritdoc/>
    public override int ToInt32() => unchecked((int)value);

    /// <inheritdoc/>
    public override uint ToUInt32() => unchecked((uint)value);

    /// <inheritdoc/>
    public override long ToInt64() => value;

    /// <inheritdoc/>
    public override ulong ToUInt64() => unchecked((ulong)value);

    /// <inheritdoc/>
    public override float ToSingle() => isUnsigned ? ToUInt64() : value;

    /// <inheritdoc/>
    public override double ToDouble() => isUnsigned ? ToUInt64() : value;

    /// <inheritdoc/>
    public override Operand ToUnsigned() => new Int64Value(value, true);
}
