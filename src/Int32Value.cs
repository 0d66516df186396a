using System;

/// <summary>An operand holding a 32-bit signed integer.</summary>
public class Int32Value : Operand
{
    /// <summary>The held value.</summary>
    private readonly int value;

    /// <summary>Initializes a new instance holding <paramref name="value"/>.</summary>
    /// <param name="value">The held value.</param>
    public Int32Value(int value)
    {
        this.value = value;
    }

    /// <inheritdoc/>
    public override TypeCode GetValueTypeCode() => TypeCode.Int32;

    /// <inheritdoc/>
    public override int ToInt32() => value;

    /// <inheritdoc/>
    public override uint ToUInt32() => unchecked((uint)value);

    /// <inheritdoc/>
    public override long ToInt64() => value;

    /// <inheritdoc/>
    public override ulong ToUInt64() => unchecked((ulong)value);

    /// <inheritdoc/>
    public override float ToSingle() => value;

    /// <inheritdoc/>
    public override double ToDouble() => value;

    /// <inheritdoc/>
    public override Operand ToUnsigned() => new Int64Value(ToUInt32());
}
