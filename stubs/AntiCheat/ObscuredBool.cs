// Stand-in for Anti-Cheat Toolkit's ObscuredBool: a bool kept as is (no masking), converting to and from bool.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool
	{
		[SerializeField] bool hiddenValue;

		ObscuredBool(bool value) { hiddenValue = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.hiddenValue; }
	}
}
