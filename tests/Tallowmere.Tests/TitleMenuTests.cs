using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// J1: the title menu, moved with the keys and confirmed with Return.
	public class TitleMenuTests : World
	{
		[Fact]
		public void DownHighlightsExitAndReturnQuits()
		{
			// Scene 0 is the title; one frame lets the menu build.
			Engine.LoadScene(0);
			Frames(1);
			Press(KeyCode.DownArrow);
			// The highlighted item is wrapped in "<> <>".
			Assert.Equal("<> EXIT <>", GameObject.Find("EXIT").guiText.text);
			Assert.Equal("START", GameObject.Find("START").guiText.text);
			Press(KeyCode.Return);
			Assert.True(Engine.QuitRequested);
		}

		// The host answers a mistyped command and keeps reading: here it goes on to quit from the title.
		[Fact]
		public void TheHostReportsABadCommandAndGoesOn()
		{
			var output = new StringWriter();
			TextReader stdin = Console.In;
			TextWriter stdout = Console.Out;
			// "Dwon" is no key and "hold" has no arguments; each is answered and reading goes on.
			Console.SetIn(new StringReader("press Dwon\nhold\npress DownArrow\npress Return\n"));
			Console.SetOut(output);
			// Console is restored in finally, so a failing test leaves no other test writing into
			// the StringWriter.
			try { Assert.Equal(0, Host.Program.Main(new string[0])); }
			finally { Console.SetIn(stdin); Console.SetOut(stdout); }
			Assert.Contains("? bad command", output.ToString());
			Assert.EndsWith("Application.Quit()" + Environment.NewLine, output.ToString());
		}

		[Fact]
		public void ReturnOnStartLoadsTheDungeon()
		{
			Engine.LoadScene(0);
			Frames(1);
			// S moves down and W back up to START.
			Press(KeyCode.S);
			Press(KeyCode.W);
			Assert.Equal("<> START <>", GameObject.Find("START").guiText.text);
			Press(KeyCode.Return);
			Assert.Equal(Host.Scenes.Dungeon, Engine.CurrentScene);
			Assert.False(Engine.QuitRequested);
		}
	}
}
