// Stand-in for Unity's SerializeField: marks a private field as one a scene or prefab fills.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
