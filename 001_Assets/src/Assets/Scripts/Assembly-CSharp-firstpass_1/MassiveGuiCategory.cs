/*
 * Holds one menu category's panel items and its selection, and makes the category the GUI's
 * current one. Removing an item picks a neighbouring item as the new selection, or, when the list
 * empties, clears the selection and refreshes the whole GUI. Selecting an item also moves the
 * selector, marks news updates as read in PlayerPrefs and clears an equipment item's new flag.
 * Activating a category hides the previous one first and then refreshes the title, breadcrumb,
 * panels and actions text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MassiveGuiCategory : MonoBehaviour
{
    public MassiveGui massiveGui;
    public string categoryName;
    public string breadcrumbName;
    public MassiveGuiCategory parentCategory;
    public Texture iconTexture;
    public List<MassiveGuiPanelItem> items = new List<MassiveGuiPanelItem>();
    public MassiveGuiPanelItem selectedItem;
    public Merchant merchant;
    public int titleTextXOffset;
    public int titleIconXOffset;

    public virtual MassiveGuiCategory GetRootCategory()
    {
        // Yields this component when there is no parent, otherwise only the immediate parent,
        // without walking further up.
        return (!parentCategory) ? (MassiveGuiCategory)GetComponent(typeof(MassiveGuiCategory)) : parentCategory;
    }

    public virtual void DestroyPanelItems()
    {
        // Takes from the front until the list is empty; Destroy takes effect later in the frame,
        // so references stay valid during the loop.
        while (items.Count > 0) {
            UnityEngine.Object.Destroy(items[0].gameObject);
            items.RemoveAt(0);
        }
    }

    public virtual void DestroySelectedItem()
    {
        DestroyPanelItem(selectedItem);
    }

    public virtual void DestroyPanelItem(MassiveGuiPanelItem panelItem)
    {
        // The item must be in the list: IndexOf returns -1 for a missing item and RemoveAt(-1)
        // throws.
        int index = items.IndexOf(panelItem);
        items.RemoveAt(index);
        UnityEngine.Object.Destroy(panelItem.gameObject);
        if (items.Count > 0)
        {
            // With [A, B, C], removing C at index 2 leaves a count of 2, so the index steps back
            // and B is selected; removing A selects the new items[0], which is B.
            if (index == items.Count) index--;
            SetSelectedItem(items[index]);
        }
        else
        {
            // With nothing left, re-activating the category hides the selector and redraws the
            // panels.
            selectedItem = null;
            SetAsCurrentCategory();
        }
    }

    public virtual void DestroyPanelItemBelongingToGameObject(GameObject go)
    {
        MassiveGuiPanelItem panelItem = null;
        // Finds the first item linked to the given object; with no match, panelItem stays null and
        // nothing is removed.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(items);
        while (enumerator.MoveNext()) {
            object current = enumerator.Current;
            if (!(current is MassiveGuiPanelItem)) current = RuntimeServices.Coerce(current, typeof(MassiveGuiPanelItem));
            MassiveGuiPanelItem item = (MassiveGuiPanelItem)current;
            if (item.correspondingGameObject == go)
            {
                panelItem = item;
                UnityRuntimeServices.Update(enumerator, item);
                break;
            }
        }
        if (panelItem) DestroyPanelItem(panelItem);
    }

    public virtual void SetSelectedItem(MassiveGuiPanelItem item)
    {
        selectedItem = item;
        selectedItem.background.gameObject.SetActive(true);
        massiveGui.leftPanel.selector.UpdatePosition();
        massiveGui.UpdateActionsText();
        // Only the news category records reads, under the key "NewsUpdate_" plus the id; items
        // with an empty id are skipped.
        if ((MassiveGuiCategory)GetComponent(typeof(MassiveGuiCategory)) == massiveGui.newsCat) {
            string str = RuntimeServices.op_Addition("NewsUpdate_", selectedItem.newsUpdateId);
            if (selectedItem.newsUpdateId.Length > 0 && !PlayerPrefs.HasKey(str)) {
                PlayerPrefs.SetString(str, "1");
                PlayerPrefs.Save();
            }
            massiveGui.UpdateUnreadNewsCount();
        }
        EquipmentAttributes equipmentAttributes = null;
        // Viewing an equipment item clears its new flag.
        if (selectedItem.correspondingGameObject) {
            equipmentAttributes = (EquipmentAttributes)selectedItem.correspondingGameObject.GetComponent(typeof(EquipmentAttributes));
            if (equipmentAttributes && equipmentAttributes.isNew) equipmentAttributes.isNew = false;
        }
    }

    public virtual void SetAsCurrentCategory()
    {
        // Hiding the previous category first matters when it is this one, because the last line
        // re-activates it.
        if (massiveGui.currentCategory) massiveGui.currentCategory.gameObject.SetActive(false);
        massiveGui.currentCategory = (MassiveGuiCategory)GetComponent(typeof(MassiveGuiCategory));
        massiveGui.breadcrumbTrail.UpdateText();
        massiveGui.titleText.text = massiveGui.currentCategory.categoryName;
        massiveGui.titleTextShadow.text = massiveGui.currentCategory.categoryName;
        massiveGui.leftPanel.UpdateItemPositions();
        massiveGui.leftPanel.selector.UpdatePosition();
        massiveGui.rightPanel.UpdateDetails(massiveGui.hero);
        // The selector is shown only when the category has items.
        massiveGui.leftPanel.selector.gameObject.SetActive((int)((items.Count == 0) ? 0 : 1) != 0);
        Texture texture = massiveGui.titleIcon.texture = iconTexture;
        massiveGui.UpdatePositions();
        massiveGui.UpdateActionsText();
        gameObject.SetActive(true);
    }

    public virtual void Main()
    {
    }
}
