/*
 * Shows the high-score table for one kitten count from 0 to 9, pauses play while it is open, and
 * lets the player page between counts. ShowHighScores builds the ten display rows on first use by
 * cloning the template row. It loads each count's list once per cache, from prefs when a mobile
 * button area exists and through FileLoader otherwise, then fills rows from that list and blanks
 * the rest. Update closes the panel on Escape, click, pause, back or confirm, restoring time scale
 * and corner GUIs, and otherwise re-runs ShowHighScores with a new count. ClearCache makes the
 * next show of each count reread stored scores.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class HighScoresGUI : MonoBehaviour
{

	//------------------------------
	
	public Hero hero;
	
	//------------------------------
	
	public int currentKittenNumber;
	
	/// <summary>
	/// Selector line rebuilt on each show: the chosen number is left uncolored and every other
	/// digit is wrapped in kittensFadedColor.
	/// </summary>
	public GUIText kittens;
	public string kittensFadedColor;
	
	public GameObject rowsContainer;
	public List<HighScoreRow> highScoreRows = new List<HighScoreRow>();
	
	/// <summary>
	/// Indexed directly by kitten count, so it needs ten slots; a slot is replaced only when its
	/// count is missing from kittenNumbersLoadedFromDisk.
	/// </summary>
	public HighScoreList[] highScoreLists;
	
	public List<int> kittenNumbersLoadedFromDisk = new List<int>();
	
	/// <summary>
	/// One-based row tinted with highlightColor, matching rowIndex below; -1 turns highlighting
	/// off, and it also applies only while the shown count equals the hero's own kittensSacrificed.
	/// </summary>
	public int rowToHighlight = -1;
	public Color highlightColor;
	
	public GUIText quickRestart;
	public GUIText quickRestartShadow;
	
	//------------------------------
	
	public virtual void ClearCache()
	{
		// The lists stay in highScoreLists, but with their counts forgotten, the next
		// ShowHighScores for each count loads it again.
		kittenNumbersLoadedFromDisk.Clear();
	}
	
	//----------------------------------
	
	public virtual void ShowHighScores( int kittensSacrificed )
	{
		if( !hero )
		{
			hero = Hero.GetHero();
		}
		
		// Only a living hero freezes time, and Update likewise only closes the panel while the
		// hero is alive.
		if( hero.isAlive )
		{
			Time.timeScale = 0;
		}
		
		hero.ui.prefabMaster.enabled = false;
		
		//-------------------------------
		
		if( highScoreRows.Count == 1 )
		{
			// Runs only while the template is the sole row, so the nine clones are made once; y
			// drops 30 pixels per clone, from -201 for row 2 to -441 for row 10.
			int y = -171;

			for( int i=1; i<=9; i++ )
			{
				y -= 30;
				
				HighScoreRow newRow = (HighScoreRow) ((GameObject) Instantiate(highScoreRows[0].gameObject)).GetComponent(typeof(HighScoreRow));
				newRow.transform.parent = rowsContainer.transform;
				newRow.transform.localPosition = new Vector3( 0.5F, 0, 1300 );

				// Clone i becomes row i+1 because the template is row 1.
				newRow.rowNumber = i + 1;
				newRow.guiText.text = "" + newRow.rowNumber + ".";
				
				newRow.guiText.pixelOffset = new Vector2( newRow.guiText.pixelOffset.x, y );
				newRow.roomsCleared.pixelOffset = new Vector2( newRow.roomsCleared.pixelOffset.x, y );
				newRow.timePlayed.pixelOffset = new Vector2( newRow.timePlayed.pixelOffset.x, y );
				newRow.soulsAcquired.pixelOffset = new Vector2( newRow.soulsAcquired.pixelOffset.x, y );
				newRow.enemiesSlain.pixelOffset = new Vector2( newRow.enemiesSlain.pixelOffset.x, y );
				newRow.eventsCompleted.pixelOffset = new Vector2( newRow.eventsCompleted.pixelOffset.x, y );
				newRow.punishmentsActivated.pixelOffset = new Vector2( newRow.punishmentsActivated.pixelOffset.x, y );
				newRow.coinsLeftover.pixelOffset = new Vector2( newRow.coinsLeftover.pixelOffset.x, y );
				newRow.dateAchieved.pixelOffset = new Vector2( newRow.dateAchieved.pixelOffset.x, y );
				
				highScoreRows.Add( newRow );
			}
		}
		
		currentKittenNumber = kittensSacrificed;
		
		if( hero.mobileButtonArea )
		{
			kittens.text = "<size=20><color=" + Coin.fontColor + ">←</color></size>  Kittens Sacrificed:  ";
		}
		else
		{
			kittens.text = "Kittens Sacrificed:  <color=" + Coin.fontColor + ">←</color>  ";
		}
		
		// Appends digits 0 to 9 separated by spaces; for a count of 3, only the 3 is left without
		// the faded color tag.
		for( int i=0; i<=9; i++ )
		{
			if( i == kittensSacrificed )
			{
				kittens.text += i;
			}
			else
			{
				kittens.text += "<color=" + kittensFadedColor + ">" + i + "</color>";
			}
			
			if( i < 9 )
			{
				kittens.text += " ";
			}
		}
		
		kittens.text += "  <color=" + Coin.fontColor + ">→</color>";
		
		//-------------------------------
		
		if( !kittenNumbersLoadedFromDisk.Contains( currentKittenNumber ) )
		{
			// Mobile reads prefs slots 1 to 10 and skips slots that return null, so the list can
			// hold fewer than ten scores.
			if( hero.mobileButtonArea )
			{
				HighScoreList loadedList = new HighScoreList();
				loadedList.kittensSacrificed = currentKittenNumber;
				
				for( int i=1; i<11; i++ )
				{
					HighScore hs = HighScore.GetFromPrefs( i, currentKittenNumber );
					
					if( hs != null )
					{
						loadedList.highScores.Add( hs );
					}
				}
				
				highScoreLists[currentKittenNumber] = loadedList;
			}
			else
			{
				highScoreLists[currentKittenNumber] = FileLoader.GetHighScoreList( currentKittenNumber );
			}
			
			// Marks the count as loaded so later pages reuse the cached list until ClearCache.
			kittenNumbersLoadedFromDisk.Add( currentKittenNumber );
		}
		
		HighScoreList scoreList = highScoreLists[currentKittenNumber];
		
		foreach( HighScoreRow row in highScoreRows )
		{
			((GUIText)row.GetComponent(typeof(GUIText))).color = Color.white;
		}
		
		// rowIndex is one-based so it lines up with row numbers and rowToHighlight; the break at
		// 11 ignores any scores past the tenth.
		int rowIndex = 1;
		HighScoreRow rowToFill = null;
		
		foreach( HighScore highScore in scoreList.highScores )
		{
			if( rowIndex == 11 )
			{
				break;
			}
			
			rowToFill = highScoreRows[rowIndex-1];
			
			rowToFill.roomsCleared.text = highScore.roomsCleared.ToString();
			
			// Formats as h:mm:ss with minutes and seconds padded to two digits and hours unpadded;
			// 1 hour, 5 minutes and 7 seconds gives "1:05:07".
			HoursMinsSecs time = HoursMinsSecs.CreateFromFloat( (float) highScore.secondsPlayed );
			
			int hours = time.hours;
			int mins = time.mins;
			int secs = time.secs;
			
			string minString = mins.ToString();
			
			if( minString.Length == 1 )
			{
				minString = "0" + minString;
			}
			
			string secString = secs.ToString();
			
			if( secString.Length == 1 )
			{
				secString = "0" + secString;
			}
			
			rowToFill.timePlayed.text = hours.ToString() + ":" + minString + ":" + secString;
			
			rowToFill.soulsAcquired.text = NumberHelper.NumberFormat( highScore.soulsAcquired );
			rowToFill.enemiesSlain.text = NumberHelper.NumberFormat( highScore.enemiesSlain );
			rowToFill.eventsCompleted.text = NumberHelper.NumberFormat( highScore.eventsCompleted );
			rowToFill.coinsLeftover.text = NumberHelper.NumberFormat( highScore.coinsLeftover );
			rowToFill.punishmentsActivated.text = "0";
			
			if( highScore.punishmentsActivated != 0 )
			{
				rowToFill.punishmentsActivated.text = highScore.punishmentsActivated.ToString();
			}
			
			string day = highScore.dateTime.Day.ToString();
			
			// Month number becomes a three-letter name; any value outside 1 to 12 leaves it empty.
			string month = null;
			int monthNumber = highScore.dateTime.Month;
			
			if( monthNumber == 1 )
			{
				month = "Jan";
			}
			else if( monthNumber == 2 )
			{
				month = "Feb";
			}
			else if( monthNumber == 3 )
			{
				month = "Mar";
			}
			else if( monthNumber == 4 )
			{
				month = "Apr";
			}
			else if( monthNumber == 5 )
			{
				month = "May";
			}
			else if( monthNumber == 6 )
			{
				month = "Jun";
			}
			else if( monthNumber == 7 )
			{
				month = "Jul";
			}
			else if( monthNumber == 8 )
			{
				month = "Aug";
			}
			else if( monthNumber == 9 )
			{
				month = "Sep";
			}
			else if( monthNumber == 10 )
			{
				month = "Oct";
			}
			else if( monthNumber == 11 )
			{
				month = "Nov";
			}
			else if( monthNumber == 12 )
			{
				month = "Dec";
			}
			else
			{
				month = "";
			}
			
			string year = highScore.dateTime.Year.ToString();
			// Takes the year's third and fourth characters, so a four-digit year shows as an
			// apostrophe and its last two digits; the day is not padded.
			year = "'" + year.Substring(2,2);
			rowToFill.dateAchieved.text = day + " " + month + " " + year;
			
			Color currentColor = new Color();
			
			// All rows were reset to white earlier, so only the matching row of the hero's own
			// count ends up tinted.
			if( rowToHighlight > -1 && rowToHighlight == rowIndex && hero.kittensSacrificed == kittensSacrificed )
			{
				currentColor = highlightColor;
			}
			else
			{
				currentColor = Color.white;
			}
			
			((GUIText)rowToFill.GetComponent(typeof(GUIText))).color = currentColor;
			rowToFill.roomsCleared.color = currentColor;
			rowToFill.timePlayed.color = currentColor;
			rowToFill.soulsAcquired.color = currentColor;
			rowToFill.enemiesSlain.color = currentColor;
			rowToFill.eventsCompleted.color = currentColor;
			rowToFill.punishmentsActivated.color = currentColor;
			rowToFill.coinsLeftover.color = currentColor;
			rowToFill.dateAchieved.color = currentColor;
			
			rowIndex++;
		}
		
		// Rows past the last score lose their values, but their number labels stay visible.
		for( ; rowIndex<=10; rowIndex++ )
		{
			rowToFill = highScoreRows[rowIndex-1];
			
			rowToFill.roomsCleared.text = "";
			rowToFill.timePlayed.text = "";
			rowToFill.soulsAcquired.text = "";
			rowToFill.enemiesSlain.text = "";
			rowToFill.eventsCompleted.text = "";
			rowToFill.punishmentsActivated.text = "";
			rowToFill.coinsLeftover.text = "";
			rowToFill.dateAchieved.text = "";
		}
		
		//-------------------------------
		
		hero.ui.HideCornerGUIs();
		
		gameObject.SetActive(true);
		
		// Pitch rises by 0.02 per kitten: count 0 gives 0.9, count 5 gives 1.0 and count 9 gives
		// 1.08.
		audio.pitch = 0.9F + ( kittensSacrificed * 0.02F );
		
		hero.ui.vm.PlaySoundEffect( audio );
	}
	
	//--------------------------------
	
	public virtual void Update()
	{
		if( !hero )
		{
			hero = Hero.GetHero();
		}
		
		// A held mobile arrow also blocks the close check below, so a touch on an arrow pages the
		// table instead of closing it.
		bool mobileLeftDown = false;
		bool mobileRightDown = false;
		
		if( hero.mobileButtonArea )
		{
			mobileLeftDown = hero.mobileButtonArea.highScoreLeftDown;
			mobileRightDown = hero.mobileButtonArea.highScoreRightDown;
		}
		
		if( hero.isAlive && !mobileLeftDown && !mobileRightDown )
		if( Input.GetKeyDown( KeyCode.Escape ) || Input.GetMouseButtonDown(0) || HeroInput.GetActionDown( MimAction.Pause, hero ) || HeroInput.GetActionDown( MimAction.GoBack, hero ) || HeroInput.GetActionDown( MimAction.Confirm, hero ) )
		{
			Time.timeScale = 1;
			
			hero.ui.prefabMaster.enabled = true;
			
			//---------------------
			
			hero.ui.vm.PlaySoundEffect( hero.ui.editControlsCloseSound );
			
			//---------------------
			
			hero.ui.ShowCornerGUIs();
			
			gameObject.SetActive(false);
			
			return;
		}
		
		//-----------------------
		
		if( Input.GetKeyDown( KeyCode.D ) || Input.GetKeyDown( KeyCode.RightArrow ) || HeroInput.GetActionDown( MimAction.MoveRight, hero ) || mobileRightDown )
		{
			// Paging right wraps from 9 to 0, and paging left at 368 wraps from 0 to 9, keeping
			// the index inside highScoreLists.
			currentKittenNumber++;
			
			if( currentKittenNumber == 10 )
			{
				currentKittenNumber = 0;
			}
			
			ShowHighScores(currentKittenNumber);
		}
		else if( Input.GetKeyDown( KeyCode.A ) || Input.GetKeyDown( KeyCode.LeftArrow ) || HeroInput.GetActionDown( MimAction.MoveLeft, hero ) || mobileLeftDown )
		{
			currentKittenNumber--;
			
			if( currentKittenNumber == -1 )
			{
				currentKittenNumber = 9;
			}
			
			ShowHighScores(currentKittenNumber);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha0 ) )
		{
			// Number keys jump straight to a count; ShowHighScores stores it in
			// currentKittenNumber, so later arrow presses continue from there.
			ShowHighScores(0);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha1 ) )
		{
			ShowHighScores(1);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha2 ) )
		{
			ShowHighScores(2);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha3 ) )
		{
			ShowHighScores(3);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha4 ) )
		{
			ShowHighScores(4);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha5 ) )
		{
			ShowHighScores(5);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha6 ) )
		{
			ShowHighScores(6);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha7 ) )
		{
			ShowHighScores(7);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha8 ) )
		{
			ShowHighScores(8);
		}
		else if( Input.GetKeyDown( KeyCode.Alpha9 ) )
		{
			ShowHighScores(9);
		}
	}
}
