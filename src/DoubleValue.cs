using System;

/// <summary>An operand holding a double-precision floating-point number.</summary>
public class DoubleValue : Operand
{
    /// <summary>The held value.</summary>
    private readonly double value;

    /// <summary>Initializes a new instance holding <paramref name="value"/>.</summary>
    /// <param name="value">The held value.</param>
    public DoubleValue(double value)
    {
        this.value = value;
    }

    /// <inheritdoc/>
    public override TypeCode GetValueTypeCode() => TypeCode.Double;

    /// <inheritdoc/>
    public override int ToInt32() => (int)value;

    /// <inheritdoc/>
    public override uint ToUInt32() => (uint)value;

    /// <inheritdoc/>
    public override long ToInt64() => (long)value;

    /// <inheritdoc/>
    public override ulong ToUInt64() => (ulong)value;

    /// <inheritdoc/>
    public override float ToSingle() => (float)value;

    /// <inheritdoc/>
    public override double ToDouble() => value;

    /// <inheritdoc/>
    public override Operand ToUnsigned() => this;
}
