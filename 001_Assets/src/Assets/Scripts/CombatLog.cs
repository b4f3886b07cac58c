/*
 * Keeps a rolling list of combat events and draws it as three parallel displays: description lines
 * in the GUIText on this object, timestamps in the times GUIText, and one icon per line in the
 * prebuilt iconGroups. Entries come in through AddEntry or AddEntryWithTextures. Each entry is
 * stamped with play time, and TruncateEntries caps the list at 50. The log is redrawn at once only
 * while its object is active, and ShowCombatLog redraws everything when the log opens. The static
 * helpers map display names to rich-text color tags and textures for callers building
 * descriptions.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CombatLog : MonoBehaviour
{
    /// <summary>
    /// Ordered oldest first: AddEntry appends and TruncateEntries removes from the front, so the
    /// newest entry is always the last element.
    /// </summary>
    public List <CombatLogEvent> events = new List <CombatLogEvent>();
    /// <summary>
    /// Read to add the hero's earlier saved-game time to timestamps and to toggle its corner GUIs
    /// when showing or hiding; AddEntry tolerates it being null, the show and hide methods do not.
    /// </summary>
    public Hero hero;

    public GUITexture background;

    public int smallKeysObtained;
    public int coinsObtained;

    public GUIText times;
    /// <summary>
    /// While true, AddEntry records nothing and returns null, and AddEntryWithTextures then returns
    /// null as well.
    /// </summary>
    public bool isLocked;

    public GameObject lastWeaponUsed;
    public GameObject lastGameObjectHit;
    public int weaponDamageDealt;

    public GameObject iconGroupPrefab;
    public GameObject iconGroupContainer;

    /// <summary>
    /// CombatLogController.Start fills this with 50 groups. UpdateGUIText indexes it by event
    /// position, so it needs at least as many groups as there are events; group 0 shows the newest
    /// entry's icon.
    /// </summary>
    public List <CombatLogIconGroup> iconGroups = new List <CombatLogIconGroup>();

    // Acid
    public Texture acidCloudTrapTexture;
    public Texture acidCloudTexture;

    // Archer
    public Texture archerArrowTexture;
    public Texture archerTexture;
    public Texture archerTextureLeft;

    // Axe
    public Texture axeTexture;

    // Coin
    public Texture coinTexture;

    // Conductor
    public Texture conductorTexture;
    public Texture conductorTextureLeft;

    // Creature Flame
    public Texture creatureFlameTexture;

    // Door
    public Texture doorTexture;

    // Emerald Dagger
    public Texture emeraldDaggerTexture;

    // Fire Mage
    public Texture fireMageTexture;
    public Texture fireMageTextureLeft;
    public Texture fireMageFlameBallTexture;

    // Flail Knight
    public Texture flailKnightTexture;

    // Flamethrower
    public Texture flamethrowerTexture;

    // Grenade
    public Texture grenadeTexture;

    // Health Globe
    public Texture healthGlobeTexture;

    // Health Potion
    public Texture healthPotionTexture;

    // Heart
    public Texture heartTexture;

    // Hero
    public Texture heroTexture;
    public Texture heroTextureLeft;

    // Hydra
    public Texture hydraTexture;

    // Ice Wand
    public Texture iceWandTexture;

    // Jazza
    public Texture jazzaTexture;

    // Katana
    public Texture katanaTexture;

    // Leaper
    public Texture leaperTexture;
    public Texture leaperTextureLeft;

    // Lightning
    public Texture lightningTexture;

    // Monster Exclaim
    public Texture monsterExclaimTexture;

    // RhinoCatBoss
    public Texture mrBiggunsTexture;

    // Ogre
    public Texture ogreTexture;

    // Pinwheel
    public Texture pinwheelTexture;

    // Plus
    public Texture plusTexture;

    // Quest Giver
    public Texture questGiverTexture;
    public Texture questGiverTextureLeft;

    // Right Arrow
    public Texture rightArrowTexture;

    // Rocket Launcher
    public Texture rocketLauncherTexture;

    // Shield
    public Texture shieldTexture;

    // Skull
    public Texture skullTexture;

    // Small Key
    public Texture smallKeyTexture;

    // Soul
    public Texture soulTexture;

    // Spiked Club
    public Texture spikedClubTexture;

    // Spikes
    public Texture spikesTexture;

    // Stealth
    public Texture stealthTexture;

    // Treasure Chest
    public Texture treasureChestTexture;

    // VsyncTerminal
    public Texture vsyncTerminalTexture;

    // Wall
    public Texture wallTexture;

    // Waypoint
    public Texture waypointTexture;

    // Zaerie
    public Texture zaerieTexture;

    /// <summary>
    /// Passed as textureType to GetTextureFromString to pick a left-facing variant; any other value
    /// gives the default texture.
    /// </summary>
    [System.NonSerialized]
    public static int TextureType_Left = 1;

    /// <summary>
    /// Wraps text in a Unity rich-text color tag, e.g. "5" becomes
    /// "&lt;color=#d80000&gt;5&lt;/color&gt;".
    /// </summary>
    public static string WrapTextWithDamageReceivedColor (string t)
    {
        return "<color=#d80000>" + t + "</color>";
    }

    /// <summary>
    /// Returns the texture for a monster's display name, or null for any name not listed. A
    /// textureType equal to TextureType_Left selects the left variant for Archer, Conductor, Fire
    /// Mage and Leaper; the other listed names give the same texture either way.
    /// </summary>
    public virtual Texture GetTextureFromString (string s, int textureType)
    {
        Texture sprite = null;

        switch (s)
        {
            case "Hydra":
                sprite = hydraTexture;
                break;
            case "Mr Bigguns":
                sprite = mrBiggunsTexture;
                break;
            case "Archer":
                sprite = (textureType == TextureType_Left ? archerTextureLeft : archerTexture);;
                break;
            case "Conductor":
                sprite = (textureType == TextureType_Left ? conductorTextureLeft : conductorTexture);;
                break;
            case "Flail Knight":
                sprite = (textureType == TextureType_Left ? flailKnightTexture : flailKnightTexture);;
                break;
            case "Fire Mage":
                sprite = (textureType == TextureType_Left ? fireMageTextureLeft : fireMageTexture);;
                break;   
            case "Leaper":
                sprite = (textureType == TextureType_Left ? leaperTextureLeft : leaperTexture);;
                break;
            case "Ogre":
                sprite = (textureType == TextureType_Left ? ogreTexture : ogreTexture);;
                break;
            case "Zaerie":
                sprite = (textureType == TextureType_Left ? zaerieTexture : zaerieTexture);;
                break;
        }

        return sprite;
    }

    /// <summary>
    /// Maps a display name to the static fontColor of the matching type, with white for any
    /// unmatched name; grenades are keyed by the plural "Grenades".
    /// </summary>
    public static string GetHexColorFromString (string s)
    {
        string hexColor = string.Empty;
        switch (s)
        {
            case "Health Globe":
                hexColor = HealthGlobe.fontColor;
                break;
            case "Health Potion":
                hexColor = HealthPotion.fontColor;
                break;
            case "Anti-stun Potion":
                hexColor = AntiStunPotion.fontColor;
                break;
            case "Hydra":
                hexColor = Hydra.fontColor;
                break;
            case "Mr Bigguns":
                hexColor = RhinoCatBoss.fontColor;
                break;
            case "Archer":
                hexColor = Archer.fontColor;
                break;
            case "Conductor":
                hexColor = Conductor.fontColor;
                break;
            case "Fire Mage":
                hexColor = FireMage.fontColor;
                break;
            case "Flail Knight":
                hexColor = FlailKnight.fontColor;
                break;
            case "Leaper":
                hexColor = Leaper.fontColor;
                break;
            case "Ogre":
                hexColor = Ogre.fontColor;
                break;
            case "Zaerie":
                hexColor = Zaerie.fontColor;
                break;
            case "Axe":
                hexColor = Axe.fontColor;
                break;
            case "Emerald Dagger":
                hexColor = EmeraldDagger.fontColor;
                break;
            case "Flamethrower":
                hexColor = Flamethrower.fontColor;
                break;
            case "Grenades":
                hexColor = BaseballGrenade.fontColor;
                break;
            case "Ice Wand":
                hexColor = IceWand.fontColor;
                break;
            case "Katana":
                hexColor = Katana.fontColor;
                break;
            case "Rocket Launcher":
                hexColor = RocketLauncher.fontColor;
                break;
            case "Spiked Club":
                hexColor = SpikedClub.fontColor;
                break;
            case "Lady Tallowmere":
                hexColor = QuestGiver.fontColor;
                break;
            case "Versionia":
                hexColor = Versionia.fontColor;
                break;
            case "Spike Trap":
                hexColor = Spikes.fontColor;
                break;
            default:
                hexColor = "#ffffff";
                break;
        }
        
        return hexColor;
    }

    /// <summary>
    /// For example "Conductor" becomes "&lt;color=#7c97b1&gt;Conductor&lt;/color&gt;". Unmatched
    /// names still get white, so s comes back untagged only when a matched fontColor is empty.
    /// </summary>
    public static string FormatStringWithColorTag (string s)
    {
        string hexColor = GetHexColorFromString(s);

        if (hexColor.Length == 0)
            return s;

        return ("<color=" + hexColor + ">" + s + "</color>");
    }

    /// <summary>
    /// Both last-entry getters index Count - 1, so they throw when events is empty; an entry must
    /// be added first.
    /// </summary>
    public virtual string GetLastEntry ()
    {
        return events[events.Count - 1].description;
    }

    public virtual CombatLogEvent GetLastEvent ()
    {
        return events[events.Count - 1];
    }

    /// <summary>
    /// Removes a single entry from the front when more than 50 remain. Because AddEntry adds one
    /// entry and then calls this, the list holds at most 50 entries as long as they arrive that
    /// way, which matches the 50 icon groups.
    /// </summary>
    public virtual void TruncateEntries ()
    {
        if (events.Count > 50)
        {
            events.RemoveAt (0);
        }
    }

    public virtual CombatLogEvent AddEntry (string description)
    {
        if (isLocked == false)
        {
            CombatLogEvent newEvent = new CombatLogEvent();
            newEvent.description = description;
            // The timestamp is seconds since the level loaded plus the hero's elapsed time from
            // the previous saved game, e.g. 30 s into the level with 3600 s saved gives 3630.
            newEvent.time = Time.timeSinceLevelLoad;

            if (hero)
                newEvent.time += hero.timeElapsedFromPreviousSavedGame;

            events.Add(newEvent);
            
            TruncateEntries();
            
            // Redraws only while the log is open; entries added while it is hidden are drawn when
            // ShowCombatLog calls UpdateGUIText.
            if (gameObject && gameObject.activeSelf)
            {
                UpdateGUIText();
            }

            return newEvent;
        }
        
        return null;
    }

    /// <summary>
    /// Single-texture overload. UpdateGUIText draws only texture1.
    /// </summary>
    public virtual CombatLogEvent AddEntryWithTextures (string description, Texture texture1) => AddEntryWithTextures(description, texture1, null, null);

    public virtual CombatLogEvent AddEntryWithTextures (string description, Texture texture1, Texture texture2, Texture texture3)
    {
        CombatLogEvent ev = AddEntry(description);
        if (ev != null)
        {
            ev.texture1 = texture1;
            ev.texture2 = null;
            ev.texture3 = null;
        }
        
        // A second redraw is needed because AddEntry already redrew before texture1 was set;
        // without it, the new line's icon would not show until the next redraw.
        if (gameObject && gameObject.activeSelf)
        {
            UpdateGUIText();
        }
        
        return ev;
    }

    /// <summary>
    /// Replaces the newest entry's text and restamps it with the current level time. It needs at
    /// least one entry and does not check isLocked.
    /// </summary>
    public virtual void EditLastEntry (string newDescription)
    {
        CombatLogEvent l = GetLastEvent();
        l.description = newDescription;
        l.time = Time.timeSinceLevelLoad;

        if (gameObject.activeSelf)
        {
            UpdateGUIText();
        }
    }

    /// <summary>
    /// Hides the hero's corner GUIs while the log covers the screen. Rect is a struct, so each
    /// inset change is read, edited and written back.
    /// </summary>
    public virtual void ShowCombatLog ()
    {
        hero.ui.cornerGUIs.SetActive(false);
        
        Rect inset = background.pixelInset;
        inset.height = Screen.height;
        background.pixelInset = inset;

        inset = background.pixelInset;
        inset.width = Screen.width;
        background.pixelInset = inset;

        // Redraws before activating so that entries added while the log was hidden appear.
        UpdateGUIText();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// After deactivation, AddEntry stops redrawing until the log is shown again.
    /// </summary>
    public virtual void HideCombatLog ()
    {
        hero.ui.cornerGUIs.SetActive(true);
        
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds both texts from scratch on each call, one line per event, with the oldest at the
    /// top.
    /// </summary>
    public virtual void UpdateGUIText ()
    {   
        guiText.text = string.Empty;
        times.text = string.Empty;

        // Events are walked oldest first while index counts down, so the oldest event uses
        // iconGroups[Count - 1] and the newest uses iconGroups[0]; with 3 events, the first uses
        // group 2 and the last uses group 0.
        var index = events.Count - 1;
        foreach (CombatLogEvent e in events)
        {
            guiText.text += "\n" + e.description;

            // An empty description still adds a blank time line, so the times column stays aligned
            // with the description lines.
            if (e.description.Length > 0)
            {
                var timeObject = HoursMinsSecs.CreateFromFloat(e.time);

                // Each field is zero-padded to two digits, e.g. 1 hour, 5 minutes and 9 seconds
                // gives 01:05:09.
                var hours = timeObject.hours.ToString();
                if (hours.Length == 1)
                    hours = "0" + hours;

                var mins = timeObject.mins.ToString();
                if (mins.Length == 1)
                    mins = "0" + mins;

                var secs = timeObject.secs.ToString();
                if (secs.Length == 1)
                    secs = "0" + secs;

                times.text += "\n" + hours + ":" + mins + ":" + secs;
            }
            else
            {
                times.text += "\n";
            }

            
            // Textures
            var group = iconGroups[index];
            
            // An icon is toggled only when its state differs. Groups past the event count are
            // never touched here.
            if (e.texture1)
            {
                group.icon1.texture = e.texture1;

                if (group.icon1.gameObject.activeSelf == false)
                     group.icon1.gameObject.SetActive (true);
            }
            else
            {
                if (group.icon1.gameObject.activeSelf == true)
                     group.icon1.gameObject.SetActive (false);
            }

            index--;
        }
    }
}
