// A stand-in for the Unity engine (not Unity): NetworkView and NetworkPlayer; there are never any peers.
namespace UnityEngine
{
	public struct NetworkPlayer
	{
	}

	public sealed class NetworkView : Behaviour
	{
		public void RPC(string name, NetworkPlayer target, params object[] args) { }
	}
}
