/*
 * Plain serializable holder of eighteen flags for thumbstick directions, d-pad directions and the
 * right trigger. They form two matching sets of nine, split by the _getKeyDown and _getKey
 * suffixes. Nothing here sets or reads them.
 */
using UnityEngine;

	
	[System.Serializable]
	public class GamepadHelper	{
		
		public bool thumbstickUp_getKeyDown;
		public bool thumbstickDown_getKeyDown;
		public bool thumbstickLeft_getKeyDown;
		public bool thumbstickRight_getKeyDown;
		
		public bool dpadUp_getKeyDown;
		public bool dpadDown_getKeyDown;
		public bool dpadLeft_getKeyDown;
		public bool dpadRight_getKeyDown;
		
		public bool rightTrigger_getKeyDown;
		
		public bool thumbstickUp_getKey;
		public bool thumbstickDown_getKey;
		public bool thumbstickLeft_getKey;
		public bool thumbstickRight_getKey;
		
		public bool dpadUp_getKey;
		public bool dpadDown_getKey;
		public bool dpadLeft_getKey;
		public bool dpadRight_getKey;
		
		public bool rightTrigger_getKey;
}
