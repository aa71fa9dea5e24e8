// Stand-in for the big-integer class the scripts use, doing its arithmetic with
// System.Numerics.BigInteger. It also declares the namespace BigInt that a script imports.
using System;
using N = System.Numerics.BigInteger;

[Serializable]
public class BigInteger : IComparable<BigInteger> {
	readonly N value;

	public BigInteger() { }
	public BigInteger(string digits) { value = N.Parse(digits); }
	BigInteger(N value) { this.value = value; }

	public static implicit operator BigInteger(int v) => new BigInteger(v);
	public static implicit operator BigInteger(long v) => new BigInteger(v);
	public static implicit operator BigInteger(ulong v) => new BigInteger(v);

	public static BigInteger operator +(BigInteger a, BigInteger b) => new BigInteger(a.value + b.value);
	public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.value - b.value);
	public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.value * b.value);
	public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.value / b.value);

	public int CompareTo(BigInteger other) => value.CompareTo(other.value);
	public static bool operator <(BigInteger a, BigInteger b) => a.value < b.value;
	public static bool operator >(BigInteger a, BigInteger b) => a.value > b.value;
	public static bool operator <=(BigInteger a, BigInteger b) => a.value <= b.value;
	public static bool operator >=(BigInteger a, BigInteger b) => a.value >= b.value;
	public static bool operator ==(BigInteger a, BigInteger b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : !ReferenceEquals(b, null) && a.value == b.value;
	public static bool operator !=(BigInteger a, BigInteger b) => !(a == b);
	public override bool Equals(object o) => o is BigInteger b && b.value == value;
	public override int GetHashCode() => value.GetHashCode();
	public override string ToString() => value.ToString();

	public static int ToInt32(BigInteger v) => (int)v.value;
	public static uint ToUInt32(BigInteger v) => (uint)v.value;
	public static ulong ToUInt64(BigInteger v) => (ulong)v.value;
}

namespace BigInt {
	public static class Namespace { }
}
