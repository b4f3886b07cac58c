// Prints what the player would see: the texts on screen as they change, and the combat log's new entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	public class ScreenPrinter
	{
		readonly TextWriter output;
		/// <summary>
		/// Holds each on-screen text component with the text last printed for it; logged holds
		/// combat log entries already written, so each entry is printed once.
		/// </summary>
		readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
		readonly HashSet<CombatLogEvent> logged = new HashSet<CombatLogEvent>();

		public ScreenPrinter(TextWriter output) { this.output = output; }

		public void Print()
		{
			var found = new HashSet<Component>();
			// A disabled text counts as empty, so its words print again once it is re-enabled.
			foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>()) Show(found, text, text.enabled ? text.text : "");
			foreach (UnityEngine.UI.Text text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>()) Show(found, text, text.enabled ? text.text : "");
			// Texts not found this pass are forgotten, so one that comes back prints its text
			// again even if unchanged.
			shown.Keys.Where(text => !found.Contains(text)).ToList().ForEach(text => shown.Remove(text));	// gone from the screen: cleared
			MyUI ui = GameObject.Find("/UI") ? MyUI.GetUI() : null;
			if (ui != null && ui.combatLog != null)
				foreach (CombatLogEvent entry in ui.combatLog.events)
					if (logged.Add(entry)) output.WriteLine("[combat log " + entry.time.ToString("0.0") + "] " + entry.description);
		}

		void Show(HashSet<Component> found, Component component, string text)
		{
			found.Add(component);
			string before;
			// Unchanged text is skipped; empty text is recorded but not printed.
			if (shown.TryGetValue(component, out before) && before == text) return;
			shown[component] = text;
			if (!string.IsNullOrEmpty(text)) output.WriteLine("[" + component.name + "] " + text);
		}
	}
}
