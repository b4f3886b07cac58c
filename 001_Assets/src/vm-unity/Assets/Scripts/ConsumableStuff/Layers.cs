using System;

// Sorting layer IDs not in the SortingLayer enum.
public static class Layers
{
	/// <summary>
	/// Static, not const, so each use reads the current value.
	/// </summary>
	public static int OverlayerID = 7;	// Drawn over the hero (potions being drunk); the one ID SortingLayer skips.
}
