using System;
using System.Reflection;

/// <summary>An operand holding a pointer, boxed with <see cref="Pointer.Box"/>, and its pointer type.</summary>
public class PointerValue : Operand
{
    /// <summary>The boxed pointer.</summary>
    private readonly object boxedPointer;

    /// <summary>The type of the pointer, such as <c>int*</c>.</summary>
    private readonly Type pointerType;

    /// <summary>Initializes a new instance holding <paramref name="boxedPointer"/>.</summary>
    /// <param name="boxedPointer">The pointer, boxed with <see cref="Pointer.Box"/>.</param>
    /// <param name="pointerType">The type of the pointer.</param>
    public PointerValue(object boxedPointer, Type pointerType)
    {
        this.boxedPointer = boxedPointer;
        this.pointerType = pointerType;
    }

    /// <summary>Gets the address the pointer holds.</summary>
    private unsafe ulong Address => (ulong)Pointer.Unbox(boxedPointer);

    /// <summary>Gets the type of the pointer.</summary>
    /// <returns>The pointer type.</returns>
    public Type GetPointerType() => pointerType;

    /// <summary>Gets <see cref="TypeCode.UInt32"/> in a 32-bit process and <see cref="TypeCode.UInt64"/> in a 64-bit one.</summary>
    /// <returns>The type code of an address in this process.</returns>
    public override TypeCode GetValueTypeCode() => IntPtr.Size == 4 ? TypeCode.UInt32 : TypeCode.UInt64;

    /// <inheritdoc/>
    public override int ToInt32() => unchecked((int)Address);

    /// <inheritdoc/>
    public override uint ToUInt32() => unchecked((uint)Address);

    /// <inheritdoc/>
    public override long ToInt64() => unchecked((long)Address);

    /// <inheritdoc/>
    public override ulong ToUInt64() => Address;

    /// <inheritdoc/>
    public override float ToSingle() => Address;

    /// <inheritdoc/>
    public override double ToDouble() => Address;

    /// <inheritdoc/>
    public override Operand ToUnsigned() => this;
}
