/*
 * An empty ScriptableObject type that declares no fields or behavior of its own.
 */
using UnityEngine;

namespace Jalriren.Battle.UI
{
	public class BuffIconAsset : ScriptableObject
	{
	}
}
