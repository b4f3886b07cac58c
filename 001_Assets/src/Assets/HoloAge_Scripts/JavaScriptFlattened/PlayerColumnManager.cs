/*
 * Pauses the game while a row of per-player columns is on screen, and resumes once every column
 * reports ready. ShowColumns stores the hero, sets Time.timeScale to 0, marks every column ready,
 * then marks only that hero's column not ready, and activates the container and this object.
 * LateUpdate runs each frame while the object is active. It calls HideColumns only when the game's
 * hero count equals the column count and no column is not ready. ShowColumns must run before
 * LateUpdate, because LateUpdate reads hero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class PlayerColumnManager : MonoBehaviour
{
    public Hero hero;
    public GameObject container;
    public List<PlayerColumn> columns;

    public PlayerColumnManager()
    {
        columns = new List<PlayerColumn>();
    }

    public virtual void LateUpdate()
    {
        // If the hero count and column count differ, the columns stay up and time stays frozen.
        if (hero.ui.gameInfo.heroes.Count == columns.Count)
        {
            bool flag = true;
            PlayerColumn pc;
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(columns);
            while (enumerator.MoveNext())
            {
                object obj2 = enumerator.Current;
                // Elements that are not already PlayerColumn are coerced through the runtime
                // before the cast.
                if (!(obj2 is PlayerColumn))
                    obj2 = RuntimeServices.Coerce(obj2, typeof(PlayerColumn));
                pc = (PlayerColumn)obj2;
                if (!pc.isReady)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
                HideColumns();
        }
    }

    public virtual void ShowColumns(Hero newHero)
    {
        hero = newHero;
        Time.timeScale = 0f;
        PlayerColumn pc = null;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(columns);
        while (enumerator.MoveNext())
        {
            object obj2 = enumerator.Current;
            if (!(obj2 is PlayerColumn))
                obj2 = RuntimeServices.Coerce(obj2, typeof(PlayerColumn));
            pc = (PlayerColumn)obj2;
            // Each column passes its own last option. A column with an empty options list would
            // index -1 and throw.
            pc.SetReadyState(true, pc.options[pc.options.Count - 1]);
            UnityRuntimeServices.Update(enumerator, pc);
        }
        // Player numbers are 1-based, so player 1 uses columns[0]. A number larger than the column
        // count throws.
        pc = columns[hero.player.number - 1];
        pc.SetReadyState(false, pc.options[pc.options.Count - 1]);
        container.SetActive(true);
        gameObject.SetActive(true);
    }

    public virtual void HideColumns()
    {
        // Time resumes at exactly 1, not at whatever scale was in effect before ShowColumns.
        Time.timeScale = 1f;
        container.SetActive(false);
        gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
