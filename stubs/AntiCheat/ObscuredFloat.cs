// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: a float kept as is (no masking), converting to and from float.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat
	{
		[SerializeField] float hiddenValue;

		ObscuredFloat(float value) { hiddenValue = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.hiddenValue; }
	}
}
