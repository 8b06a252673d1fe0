// Stand-in for EasyEditor's inspector grouping attribute, which only the editor reads.
using System;

namespace EasyEditor
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public class InspectorAttribute : Attribute
	{
		public string group;
	}
}
