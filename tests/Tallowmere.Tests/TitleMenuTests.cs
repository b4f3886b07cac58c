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
			Engine.LoadScene(0);
			Frames(1);
			Press(KeyCode.DownArrow);
			Assert.Equal("<> EXIT <>", GameObject.Find("EXIT").guiText.text);
			Assert.Equal("START", GameObject.Find("START").guiText.text);
			Press(KeyCode.Return);
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void ReturnOnStartLoadsTheDungeon()
		{
			Engine.LoadScene(0);
			Frames(1);
			Press(KeyCode.S);
			Press(KeyCode.W);
			Assert.Equal("<> START <>", GameObject.Find("START").guiText.text);
			Press(KeyCode.Return);
			Assert.Equal(Host.Scenes.Dungeon, Engine.CurrentScene);
			Assert.False(Engine.QuitRequested);
		}
	}
}
