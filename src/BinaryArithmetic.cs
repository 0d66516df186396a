using System;
using System.Reflection;

/// <summary>Performs arithmetic operations on <see cref="Operand"/> instances.</summary>
public partial class BinaryArithmetic
{
    /// <summary>Gets the type code an operation on two operands is carried out in.</summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>
    /// The wider of the two operands' type codes. <see cref="TypeCode"/>'s own order ranks them, so
    /// a pointer outranks an Int32 and a float outranks every integer.
    /// </returns>
    private static TypeCode GetOperationTypeCode(Operand left, Operand right)
    {
        var leftCode = left.GetValueTypeCode();
        var rightCode = right.GetValueTypeCode();
        return leftCode > rightCode ? leftCode : rightCode;
    }

    /// <summary>Evaluates a binary subtraction.</summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Operand subtracted from <paramref name="left"/>.</param>
    /// <param name="checkOverflow">Whether integer subtraction should check for overflow or underflow.</param>
    /// <param name="isUnsigned">Whether the operands are treated as unsigned values.</param>
    /// <returns>The result of the subtraction.</returns>
    /// <exception cref="InvalidOperationException">
    /// The operands do not have types for which subtraction is defined.
    /// </exception>
    /// <exception cref="OverflowException">
    /// The subtraction produced a value too large to be represented by the operand's type.
    /// </exception>
    public unsafe Operand SubtractOperands(Operand left, Operand right, bool checkOverflow, bool isUnsigned)
    {
        // This is kept in a local because the pointer cases compare each operand's own type code
        // against it.
        var typeCode = GetOperationTypeCode(left, right);
        switch (typeCode)
        {
            case TypeCode.Int32:
                {
                    int result;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt32(); //  Get the left expression's value.
                        var rightValue = right.ToUInt32(); //  Get the right expression's value.
                        uint difference;
                        if (checkOverflow)
                            difference = checked(leftValue - rightValue);
                        else
                            difference = unchecked(leftValue - rightValue);
                        // With checkOverflow, 1u - 2u throws OverflowException. Without it, the
                        // result wraps to 0xFFFFFFFF, and in the default unchecked context this
                        // cast keeps those bits, so the result holds -1.
                        result = (int)difference;
                    }
                    else
                    {
                        var leftValue = left.ToInt32(); //  Get the left expression's value.
                        var rightValue = right.ToInt32(); //  Get the right expression's value.
                        if (checkOverflow)
                            result = checked(leftValue - rightValue);
                        else
                            result = unchecked(leftValue - rightValue);
                    }

                    // Unsigned results are stored in the signed value type, so values above
                    // int.MaxValue appear negative until reread as unsigned.
                    return new Int32Value(result);
                }
            case TypeCode.UInt32:
                {
                    int offset;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt32(); //  Get the left expression's value.
                        var rightValue = right.ToUInt32(); //  Get the right expression's value.
                        uint difference;
                        if (checkOverflow)
                            difference = checked(leftValue - rightValue);
                        else
                            difference = unchecked(leftValue - rightValue);
                        // The difference is used directly as the result address. Unchecked wrap
                        // keeps the bit pattern, so 0x1000 - 0x2000 gives 0xFFFFF000.
                        offset = (int)difference;
                    }
                    else
                    {
                        var leftValue = left.ToInt32(); //  Get the left expression's value.
                        var rightValue = right.ToInt32(); //  Get the right expression's value.
                        if (checkOverflow)
                            offset = checked(leftValue - rightValue);
                        else
                            offset = unchecked(leftValue - rightValue);
                    }

                    // A UInt32 operation code marks pointer arithmetic. The operand whose own type
                    // code matches that code is the pointer, and its pointer type is reused for
                    // the result.
                    var pointer = left.GetValueTypeCode() != typeCode ? (PointerValue)right : (PointerValue)left;
                    var address = new IntPtr(offset);
                    // Boxing pairs the raw address with the pointer operand's type, so the new
                    // PointerValue carries both.
                    var boxed = Pointer.Box(address.ToPointer(), pointer.GetPointerType());
                    return new PointerValue(boxed, pointer.GetPointerType());
                }
            case TypeCode.Int64:
                {
                    long result;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt64(); //  Get the left expression's value.
                        var rightValue = right.ToUInt64(); //  Get the right expression's value.
                        ulong difference;
                        if (checkOverflow)
                            difference = checked(leftValue - rightValue);
                        else
                            difference = unchecked(leftValue - rightValue);
                        // This narrows the same bit-preserving way as the 32-bit case: 0UL - 1UL
                        // wraps to ulong.MaxValue and is stored as -1L.
                        result = (long)difference;
                    }
                    else
                    {
                        var leftValue = left.ToInt64(); //  Get the left expression's value.
                        var rightValue = right.ToInt64(); //  Get the right expression's value.
                        if (checkOverflow)
                            result = checked(leftValue - rightValue);
                        else
                            result = unchecked(leftValue - rightValue);
                    }

                    return new Int64Value(result);
                }
            case TypeCode.UInt64:
                {
                    long offset;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt64(); //  Get the left expression's value.
                        var rightValue = right.ToUInt64(); //  Get the right expression's value.
                        ulong difference;
                        if (checkOverflow)
                            difference = checked(leftValue - rightValue);
                        else
                            difference = unchecked(leftValue - rightValue);
                        offset = (long)difference;
                    }
                    else
                    {
                        var leftValue = left.ToInt64(); //  Get the left expression's value.
                        var rightValue = right.ToInt64(); //  Get the right expression's value.
                        if (checkOverflow)
                            offset = checked(leftValue - rightValue);
                        else
                            offset = unchecked(leftValue - rightValue);
                    }

                    // This picks the pointer the same way as the 32-bit case. When the left
                    // operand's code differs from the operation code, the right operand must be a
                    // PointerValue, or the cast throws.
                    var pointer = left.GetValueTypeCode() != typeCode ? (PointerValue)right : (PointerValue)left;
                    // On a 32-bit process this IntPtr constructor throws OverflowException when
                    // the 64-bit difference does not fit in a pointer.
                    var address = new IntPtr(offset);
                    var boxed = Pointer.Box(address.ToPointer(), pointer.GetPointerType());
                    return new PointerValue(boxed, pointer.GetPointerType());
                }
            // Floating-point cases ignore checkOverflow. Results beyond the type's range become
            // infinity instead of throwing.
            case TypeCode.Single:
                {
                    // The unsigned flag reaches the float cases only through ToUnsigned on each
                    // operand before conversion.
                    var leftOperand = isUnsigned ? left.ToUnsigned() : left;
                    var leftValue = leftOperand.ToSingle(); //  Get the left expression's value.
                    var rightOperand = isUnsigned ? right.ToUnsigned() : right;
                    var rightValue = rightOperand.ToSingle(); //  Get the right expression's value.

                    return new SingleValue(leftValue - rightValue);
                }
            case TypeCode.Double:
                {
                    var leftOperand = isUnsigned ? left.ToUnsigned() : left;
                    var leftValue = leftOperand.ToDouble(); //  Get the left expression's value.
                    var rightOperand = isUnsigned ? right.ToUnsigned() : right;
                    var rightValue = rightOperand.ToDouble(); //  Get the right expression's value.

                    return new DoubleValue(leftValue - rightValue); //  Subtract the right value from the left value.
                }
            default:
                // This is reached for any operation type code other than the ones handled above.
                throw new InvalidOperationException();
        }
    }


    /// <summary>Evaluates a binary multiplication.</summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <param name="checkOverflow">Whether integer multiplication should check for overflow or underflow.</param>
    /// <param name="isUnsigned">Whether the operands are treated as unsigned values.</param>
    /// <returns>The result of the multiplication.</returns>
    /// <exception cref="InvalidOperationException">
    /// The operands do not have types for which multiplication is defined.
    /// </exception>
    /// <exception cref="OverflowException">
    /// The multiplication produced a value too large to be represented by the operand's type.
    /// </exception>
    public Operand MultiplyOperands(Operand left, Operand right, bool checkOverflow, bool isUnsigned)
    {
        // There is no UInt32 or UInt64 case, so pointer operands reach the default branch and are
        // rejected.
        switch (GetOperationTypeCode(left, right))
        {
            case TypeCode.Int32:
                {
                    int result;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt32(); //  Get the left expression's value.
                        var rightValue = right.ToUInt32(); //  Get the right expression's value.
                        uint product;
                        if (checkOverflow)
                            product = checked(leftValue * rightValue);
                        else
                            product = unchecked(leftValue * rightValue);
                        // Unchecked, 65536u * 65536u wraps to 0. Checked, it throws
                        // OverflowException.
                        result = (int)product;
                    }
                    else
                    {
                        var leftValue = left.ToInt32(); //  Get the left expression's value.
                        var rightValue = right.ToInt32(); //  Get the right expression's value.
                        // Overflow is judged against the int range. 46341 * 46341 = 2147488281
                        // exceeds int.MaxValue, so checked throws, while unchecked yields
                        // -2147479015.
                        if (checkOverflow)
                            result = checked(leftValue * rightValue);
                        else
                            result = unchecked(leftValue * rightValue);
                    }

                    return new Int32Value(result);
                }
            case TypeCode.Int64:
                {
                    long result;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt64(); //  Get the left expression's value.
                        var rightValue = right.ToUInt64(); //  Get the right expression's value.
                        ulong product;
                        if (checkOverflow)
                            product = checked(leftValue * rightValue);
                        else
                            product = unchecked(leftValue * rightValue);
                        result = (long)product;
                    }
                    else
                    {
                        var leftValue = left.ToInt64(); //  Get the left expression's value.
                        var rightValue = right.ToInt64(); //  Get the right expression's value.
                        if (checkOverflow)
                            result = checked(leftValue * rightValue);
                        else
                            result = unchecked(leftValue * rightValue);
                    }

                    return new Int64Value(result);
                }
            case TypeCode.Single:
                {
                    var leftOperand = isUnsigned ? left.ToUnsigned() : left;
                    var leftValue = leftOperand.ToSingle(); //  Get the left expression's value.
                    var rightOperand = isUnsigned ? right.ToUnsigned() : right;
                    var rightValue = rightOperand.ToSingle(); //  Get the right expression's value.

                    return new SingleValue(leftValue * rightValue);
                }
            case TypeCode.Double:
                {
                    var leftOperand = isUnsigned ? left.ToUnsigned() : left;
                    var leftValue = leftOperand.ToDouble(); //  Get the left expression's value.
                    var rightOperand = isUnsigned ? right.ToUnsigned() : right;
                    var rightValue = rightOperand.ToDouble(); //  Get the right expression's value.

                    return new DoubleValue(leftValue * rightValue);
                }
            default:
                throw new InvalidOperationException();
        }
    }


    /// <summary>Evaluates a binary division.</summary>
    /// <param name="left">Dividend.</param>
    /// <param name="right">Divisor.</param>
    /// <param name="isUnsigned">Whether the operands are treated as unsigned values.</param>
    /// <returns>The result of the division.</returns>
    /// <exception cref="InvalidOperationException">
    /// The operands do not have types for which division is defined.
    /// </exception>
    public Operand DivideOperands(Operand left, Operand right, bool isUnsigned)
    {
        // Division takes no overflow flag. A zero integer divisor throws DivideByZeroException in
        // each integer case below.
        switch (GetOperationTypeCode(left, right))
        {
            case TypeCode.Int32:
                {
                    int result;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt32(); //  Get the left expression's value.
                        var rightValue = right.ToUInt32(); //  Get the right expression's value.
                        // Negative bit patterns divide differently here. Signed -8 / 2 is -4, but
                        // unsigned 0xFFFFFFF8 / 2 is 0x7FFFFFFC.
                        result = (int)(leftValue / rightValue);
                    }
                    else
                    {
                        var leftValue = left.ToInt32(); //  Get the left expression's value.
                        var rightValue = right.ToInt32(); //  Get the right expression's value.
                        result = leftValue / rightValue;
                    }

                    return new Int32Value(result);
                }
            case TypeCode.Int64:
                {
                    long result;
                    if (isUnsigned)
                    {
                        var leftValue = left.ToUInt64(); //  Get the left expression's value.
                        var rightValue = right.ToUInt64(); //  Get the right expression's value.
                        result = (long)(leftValue / rightValue);
                    }
                    else
                    {
                        var leftValue = left.ToInt64(); //  Get the left expression's value.
                        var rightValue = right.ToInt64(); //  Get the right expression's value.
                        result = leftValue / rightValue;
                    }

                    return new Int64Value(result);
                }
            // Float division by zero does not throw. It yields infinity, or NaN for 0 / 0.
            case TypeCode.Single:
                {
                    var leftOperand = isUnsigned ? left.ToUnsigned() : left;
                    var leftValue = leftOperand.ToSingle(); //  Get the left expression's value.
                    var rightOperand = isUnsigned ? right.ToUnsigned() : right;
                    var rightValue = rightOperand.ToSingle(); //  Get the right expression's value.

                    return new SingleValue(leftValue / rightValue);
                }
            case TypeCode.Double:
                {
                    var leftOperand = isUnsigned ? left.ToUnsigned() : left;
                    var leftValue = leftOperand.ToDouble(); //  Get the left expression's value.
                    var rightOperand = isUnsigned ? right.ToUnsigned() : right;
                    var rightValue = rightOperand.ToDouble(); //  Get the right expression's value.

                    return new DoubleValue(leftValue / rightValue);
                }
            default:
                throw new InvalidOperationException();
        }
    }


    /// <summary>Evaluates a binary remainder.</summary>
    /// <param name="left">Dividend.</param>
    /// <param name="right">Divisor.</param>
    /// <param name="isUnsigned">Whether the operands are treated as unsigned values.</param>
    /// <returns>The result of the remainder.</returns>
    /// <exception cref="InvalidOperationException">
    /// The operands do not have types for which remainder is defined.
    /// </exception>
    public Operand RemainderOperands(Operand left, Operand right, bool isUnsigned)
    {
        // Unlike the other operations, only the left operand's type code chooses the width. The
        // right operand is converted to that width, and float types fall to the default branch.
        switch (left.GetValueTypeCode())
        {
            case TypeCode.Int32:
                if (isUnsigned)
                {
                    var leftValue = left.ToUInt32(); //  Get the left expression's value.
                    var rightValue = right.ToUInt32(); //  Get the right expression's value.
                    // A zero divisor throws DivideByZeroException here as in division.
                    return new Int32Value((int)(leftValue % rightValue));
                }
                else
                {
                    var leftValue = left.ToInt32(); //  Get the left expression's value.
                    var rightValue = right.ToInt32(); //  Get the right expression's value.
                    // The signed remainder takes the sign of the dividend: -7 % 3 is -1. The
                    // unsigned path reads the same bits as 0xFFFFFFF9 and yields 0.
                    return new Int32Value(leftValue % rightValue);
                }
            case TypeCode.Int64:
                if (isUnsigned)
                {
                    var leftValue = left.ToUInt64(); //  Get the left expression's value.
                    var rightValue = right.ToUInt64(); //  Get the right expression's value.
                    return new Int64Value((long)(leftValue % rightValue));
                }
                else
                {
                    var leftValue = left.ToInt64(); //  Get the left expression's value.
                    var rightValue = right.ToInt64(); //  Get the right expression's value.
                    return new Int64Value(leftValue % rightValue);
                }
            default: throw new InvalidOperationException();
        }
    }
}
