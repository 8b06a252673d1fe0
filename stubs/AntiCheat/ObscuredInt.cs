// Stand-in for Anti-Cheat Toolkit's ObscuredInt: an int kept as is (no masking), converting to and from int.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		[SerializeField] int hiddenValue;

		ObscuredInt(int value) { hiddenValue = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hiddenValue; }

		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.hiddenValue + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.hiddenValue - 1); }

		public override string ToString() { return hiddenValue.ToString(); }
	}
}
