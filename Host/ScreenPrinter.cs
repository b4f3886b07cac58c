// Prints what the player would see: the texts on screen as they change, and the combat log's new entries.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Host
{
	public class ScreenPrinter
	{
		readonly TextWriter output;
		readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
		readonly HashSet<CombatLogEvent> logged = new HashSet<CombatLogEvent>();

		public ScreenPrinter(TextWriter output) { this.output = output; }

		public void Print()
		{
			foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>()) Show(text, text.enabled ? text.text : "");
			foreach (UnityEngine.UI.Text text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>()) Show(text, text.enabled ? text.text : "");
			MyUI ui = GameObject.Find("/UI") ? MyUI.GetUI() : null;
			if (ui != null && ui.combatLog != null)
				foreach (CombatLogEvent entry in ui.combatLog.events)
					if (logged.Add(entry)) output.WriteLine("[combat log " + entry.time.ToString("0.0") + "] " + entry.description);
		}

		void Show(Component component, string text)
		{
			string before;
			if (shown.TryGetValue(component, out before) && before == text) return;
			shown[component] = text;
			if (!string.IsNullOrEmpty(text)) output.WriteLine("[" + component.name + "] " + text);
		}
	}
}
