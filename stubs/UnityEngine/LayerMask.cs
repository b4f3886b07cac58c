// A stand-in for the Unity engine (not Unity): LayerMask, with Unity's built-in layers and the game's named ones.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "Monster", 8 }, { "Gib", 9 }, { "Hero", 13 },
		};

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && s_layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
