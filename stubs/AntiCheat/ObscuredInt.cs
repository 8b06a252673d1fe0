// Stand-in for Anti-Cheat Toolkit's ObscuredInt: an int kept as is (no masking), converting to and from int.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
	{
		[SerializeField] int hiddenValue;

		ObscuredInt(int value) { hiddenValue = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hiddenValue; }

		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.hiddenValue + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.hiddenValue - 1); }

		public bool Equals(ObscuredInt other) { return hiddenValue == other.hiddenValue; }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public override string ToString() { return hiddenValue.ToString(); }
		public string ToString(string format) { return hiddenValue.ToString(format); }
		public string ToString(string format, IFormatProvider provider) { return hiddenValue.ToString(format, provider); }
	}
}
