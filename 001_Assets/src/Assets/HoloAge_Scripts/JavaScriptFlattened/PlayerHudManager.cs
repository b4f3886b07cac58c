/*
 * Centres the player HUDs in a row across the screen each frame. LateUpdate calls
 * UpdateHudPositions, which takes the first HUD's background width for every HUD and sets 10 px
 * gaps around the screen midpoint. It writes each HUD's local x as a fraction of screen width.
 * Only counts of 2, 3 or 4 move anything: with 1 HUD nothing moves, and with an empty list huds[0]
 * throws. Because this runs every frame, it follows changes in screen size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerHudManager : MonoBehaviour
{
    public List<PlayerHud> huds;

    public PlayerHudManager()
    {
        huds = new List<PlayerHud>();
    }

    public virtual void UpdateHudPositions()
    {
        // Every HUD is positioned as if it were as wide as the first one.
        float width = huds[0].background.pixelInset.width;
        int num = Mathf.RoundToInt((float)Screen.width * 0.5f);
        float single = 0f;
        float single1 = 0f;
        float single2 = 0f;
        float single3 = 0f;
        int num1 = 10;
        int count = huds.Count;
        // With two HUDs, the left one ends 5 px before the centre and the right one starts 5 px
        // after it. For example, 1280 px and width 200 give x = 435 (0.340) and 645 (0.504).
        if (count == 2)
        {
            single = (float)num - (float)num1 * 0.5f - width;
            float screenWidth = single / (float)Screen.width;
            Vector3 localPosition = huds[0].transform.localPosition;
            float single4 = screenWidth;
            localPosition.x = single4;
            huds[0].transform.localPosition = localPosition;
            single1 = (float)num + (float)num1 * 0.5f;
            float percentage = single1 / (float)Screen.width;
            Vector3 vector3 = huds[1].transform.localPosition;
            float single5 = percentage;
            vector3.x = single5;
            huds[1].transform.localPosition = vector3;
        }
        else if (count == 3)
        {
            // With three HUDs, the middle one is centred on the midpoint and the others sit a gap
            // away. With 1280 px and width 200 the left edges are 330, 540 and 750.
            single = (float)num - width * 0.5f - (float)num1 - width;
            float percentage1 = single / (float)Screen.width;
            Vector3 localPosition1 = huds[0].transform.localPosition;
            float single6 = percentage1;
            localPosition1.x = single6;
            huds[0].transform.localPosition = localPosition1;
            single1 = (float)num - width * 0.5f;
            float screenWidth1 = single1 / (float)Screen.width;
            Vector3 vector31 = huds[1].transform.localPosition;
            float single7 = screenWidth1;
            vector31.x = single7;
            huds[1].transform.localPosition = vector31;
            single2 = (float)num + width * 0.5f + (float)num1;
            float percentage2 = single2 / (float)Screen.width;
            Vector3 localPosition2 = huds[2].transform.localPosition;
            float single8 = percentage2;
            localPosition2.x = single8;
            huds[2].transform.localPosition = localPosition2;
        }
        else if (count == 4)
        {
            // With four HUDs, two sit on each side of a 10 px central gap. With 1280 px and width
            // 200 the left edges are 225, 435, 645 and 855.
            single = (float)num - (float)num1 * 0.5f - width - (float)num1 - width;
            float screenWidth2 = single / (float)Screen.width;
            Vector3 vector32 = huds[0].transform.localPosition;
            float single9 = screenWidth2;
            vector32.x = single9;
            huds[0].transform.localPosition = vector32;
            single1 = (float)num - (float)num1 * 0.5f - width;
            float percentage3 = single1 / (float)Screen.width;
            Vector3 localPosition3 = huds[1].transform.localPosition;
            float single10 = percentage3;
            localPosition3.x = single10;
            huds[1].transform.localPosition = localPosition3;
            single2 = (float)num + (float)num1 * 0.5f;
            float screenWidth3 = single2 / (float)Screen.width;
            Vector3 vector33 = huds[2].transform.localPosition;
            float single11 = screenWidth3;
            vector33.x = single11;
            huds[2].transform.localPosition = vector33;
            single3 = (float)num + (float)num1 * 0.5f + width + (float)num1;
            float percentage4 = single3 / (float)Screen.width;
            Vector3 localPosition4 = huds[3].transform.localPosition;
            float single12 = percentage4;
            localPosition4.x = single12;
            huds[3].transform.localPosition = localPosition4;
        }
    }

    public virtual void LateUpdate()
    {
        UpdateHudPositions();
    }

    public virtual void Main()
    {
    }
}
