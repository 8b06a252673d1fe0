// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: a float kept as is (no masking), converting to and from float.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
	{
		[SerializeField] float hiddenValue;

		ObscuredFloat(float value) { hiddenValue = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.hiddenValue; }

		public static ObscuredFloat operator ++(ObscuredFloat input) { return new ObscuredFloat(input.hiddenValue + 1); }
		public static ObscuredFloat operator --(ObscuredFloat input) { return new ObscuredFloat(input.hiddenValue - 1); }

		public bool Equals(ObscuredFloat other) { return hiddenValue.Equals(other.hiddenValue); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public override string ToString() { return hiddenValue.ToString(); }
		public string ToString(string format) { return hiddenValue.ToString(format); }
		public string ToString(string format, IFormatProvider provider) { return hiddenValue.ToString(format, provider); }
	}
}
