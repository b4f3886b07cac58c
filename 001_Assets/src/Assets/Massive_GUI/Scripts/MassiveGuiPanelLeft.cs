/*
 * Builds and lays out the rows of a paged left-hand menu panel, with a shadow copy of every label.
 * CreateItem makes a row from itemPrefab, attaches it under a category, selects the category's
 * first row and shows an icon when the linked object supplies one. UpdateItemPositions then works
 * over massiveGui.currentCategory. It stacks every row from the top of the panel and gives each
 * one a page number. On the selected row's page only, it rebuilds each label from saved
 * preferences and from how the linked equipment compares with the hero's, hides rows on other
 * pages, and draws one dot per page. Pages are assigned only in UpdateItemPositions, so it has to
 * run again after rows are added or the selection moves.
 */
using UnityEngine;
using System;

[System.Serializable()]
  public class MassiveGuiPanelLeft : MassiveGuiPanel {
  public MassiveGuiPanelItemSelector selector;
  /// <summary>
  /// Prefab that CreateItem clones for each row, which must carry a MassiveGuiPanelItem component.
  /// </summary>
  public GameObject itemPrefab;
  public AudioSource itemSelectSound;
  public AudioSource itemUpDownSound;
  public AudioSource backSound;
  /// <summary>
  /// Row of page dots under the list, filled in by UpdateItemPositions and cleared when no row is
  /// selected.
  /// </summary>
  public GUIText pageIndicator;

  #region updateitempositions()
  public override void UpdateItemPositions() {
    // The page indicator sits 17 pixels above the panel's bottom edge and is centred horizontally
    // on the panel's screen rect.
    float yPos = background.pixelInset.y + 17;
    
    pageIndicator.pixelOffset = new Vector2(pageIndicator.pixelOffset.x, yPos);
    pageIndicator.pixelOffset = new Vector2(background.GetScreenRect().center.x, pageIndicator.pixelOffset.y);
    
    // -1 marks "rows per page not yet known"; it is computed from the first row in the loop.
    int _itemYSpacing = -1;
    int defaultItemSpacing = 5;
    int itemSpacing = 2;
    int itemPage = 0;
    int itemNumOnPage = 0;
    int itemHeightNoSpacing = 0;
    
    // Every row's label is reset to textOrig on each call, so arrows, colours and tags added by a
    // previous call never pile up.
    foreach(var e in massiveGui.currentCategory.items) {
      e.page = itemPage;
      e.text.text = e.textOrig;
      e.textShadow.text = e.textOrig;
      
      // Row width is the panel width minus 7 pixels of margin on each side, e.g. a 300 pixel panel
      // gives 286 pixel rows, placed at panel x + 7.
      e.background.pixelInset = new Rect(e.background.pixelInset.x, e.background.pixelInset.y, (background.pixelInset.width - defaultItemSpacing*2 - itemSpacing*2), e.background.pixelInset.height);
      
      e.background.pixelInset = new Rect((background.pixelInset.x + defaultItemSpacing + itemSpacing), e.background.pixelInset.y, e.background.pixelInset.width, e.background.pixelInset.height);
      
      
      int _itemHeight = (int)(e.background.pixelInset.height + defaultItemSpacing);
      // Rows are stacked down from the panel's top edge by their index on the current page, each
      // taking its height plus 5. E.g. a panel top of 500 with 40 pixel rows puts row 0 at 500 -
      // 45 - 2 = 453 and row 1 at 408.
      e.background.pixelInset = new Rect(e.background.pixelInset.x, ((background.pixelInset.y+background.pixelInset.height) - (((itemHeightNoSpacing+1) * _itemHeight))-itemSpacing), e.background.pixelInset.width, e.background.pixelInset.height);
      
      // Width and height are rounded to whole pixels after positioning, so the 45 pixel step above
      // uses the height as it was before rounding.
      e.background.pixelInset = new Rect(e.background.pixelInset.x, e.background.pixelInset.y, Mathf.RoundToInt(e.background.pixelInset.width), e.background.pixelInset.height);
      e.background.pixelInset = new Rect(e.background.pixelInset.x, e.background.pixelInset.y, e.background.pixelInset.width, Mathf.RoundToInt(e.background.pixelInset.height));
      
      if(_itemYSpacing == -1) {
        // Rows per page come from the first row only, taking 65.25 pixels off the panel for header
        // and footer. E.g. height 400 with 40 pixel rows gives floor(334.75 / 42 - 1) = 6, so a
        // new page starts after 7 rows.
        _itemYSpacing = Mathf.FloorToInt( ( ( background.pixelInset.height-55.25f-10 ) / (e.background.pixelInset.height + itemSpacing))-1);
      }
      
      // Counts rows on the current page, so it sets the next row's slot and triggers the page
      // break below.
      itemHeightNoSpacing++; //for positioning
      
      // Label sits 16 pixels in and 21 up from the row's corner, and its shadow 1 pixel right and
      // 2 pixels lower.
      e.text.pixelOffset = new Vector2(e.background.pixelInset.x + 16, e.text.pixelOffset.y);
      e.text.pixelOffset = new Vector2(e.text.pixelOffset.x, e.background.pixelInset.y+21);
      
      e.textShadow.pixelOffset = new Vector2(e.text.pixelOffset.x+1, e.textShadow.pixelOffset.y);
      e.textShadow.pixelOffset = new Vector2(e.textShadow.pixelOffset.x, e.text.pixelOffset.y-2);
      
      // Only rows that CreateItem gave an icon are active here; their text moves 20 pixels right
      // and 1 up to make room. The icon sits at 3,6 inside the row, with its shadow 10 pixels
      // further down-left.
      if(e.icon.gameObject.activeSelf == true) {
        e.text.pixelOffset = new Vector2(e.text.pixelOffset.x + 20, e.text.pixelOffset.y);
        e.textShadow.pixelOffset = new Vector2(e.textShadow.pixelOffset.x + 20, e.textShadow.pixelOffset.y);
        
        e.text.pixelOffset = new Vector2(e.text.pixelOffset.x, e.text.pixelOffset.y + 1);
        e.textShadow.pixelOffset = new Vector2(e.textShadow.pixelOffset.x, e.textShadow.pixelOffset.y + 1);
        
        e.icon.pixelInset = new Rect(e.background.pixelInset.x + 3, e.icon.pixelInset.y, e.icon.pixelInset.width, e.icon.pixelInset.height);
        e.icon.pixelInset = new Rect(e.icon.pixelInset.x, e.background.pixelInset.y + 6, e.icon.pixelInset.width, e.icon.pixelInset.height);
        
        e.iconShadow.pixelInset = new Rect(e.icon.pixelInset.x - 10, e.iconShadow.pixelInset.y, e.iconShadow.pixelInset.width, e.iconShadow.pixelInset.height);
        e.iconShadow.pixelInset = new Rect(e.iconShadow.pixelInset.x, e.icon.pixelInset.y - 10, e.iconShadow.pixelInset.width, e.iconShadow.pixelInset.height);
      }
      
      // Label lineSpacing selects an extra vertical nudge: 0.8 raises labels by 11 unless the row
      // returns to the parent menu. 1.05 raises by 12 for rows linked to an object and by 1
      // otherwise.
      if(e.text.lineSpacing == 0.8f) { 
        if(e.action != MassiveGuiPanelItemAction.ReturnToParentMenu) { 
          e.text.pixelOffset = new Vector2(e.text.pixelOffset.x, e.text.pixelOffset.y + 11);
          e.textShadow.pixelOffset = new Vector2(e.textShadow.pixelOffset.x, e.textShadow.pixelOffset.y + 11);
        }
      }else if(e.text.lineSpacing == 1.05f) {
        if(e.correspondingGameObject) { 
          e.text.pixelOffset = new Vector2(e.text.pixelOffset.x, e.text.pixelOffset.y + 12);
          e.textShadow.pixelOffset = new Vector2(e.textShadow.pixelOffset.x, e.textShadow.pixelOffset.y + 12);
        }else{
          e.text.pixelOffset = new Vector2(e.text.pixelOffset.x, e.text.pixelOffset.y + 1);
          e.textShadow.pixelOffset = new Vector2(e.textShadow.pixelOffset.x, e.textShadow.pixelOffset.y + 1);
        }
      }
      
      // The row that fills a page still keeps the old page; only the next row starts on the new
      // page with its slot count back at zero.
      if(itemHeightNoSpacing > _itemYSpacing) {
        itemPage++;
        itemHeightNoSpacing = 0;
      }
    }
    
    
    
    // Without a selected row, no visibility is changed and the page dots are only cleared.
    if(massiveGui.currentCategory.selectedItem) {
      itemNumOnPage = massiveGui.currentCategory.selectedItem.page;
      
      foreach(var e in massiveGui.currentCategory.items) {
        // Rows on the selected row's page get their label rebuilt and are shown; all other rows
        // are hidden.
        if(e.page == itemNumOnPage) {
          if(e.action == MassiveGuiPanelItemAction.SelectAttributeForItemComparison) {
            // The row whose attribute matches the saved comparison choice gets a green bullet
            // prefix. Its shadow gets the same bullet without colour.
            var _reference = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType");
            
            var _itemText = string.Empty;
            var _itemTextShadow = string.Empty;
            if(_reference == e.autoEquip_EquipmentAttributeType) {
              _itemText = "<color=#05cb00>•</color> " + e.defaultTextString;
              _itemTextShadow = "• " + e.defaultTextString;
            }else{
              _itemText = e.defaultTextString;
              _itemTextShadow = _itemText;
            }
            if(e.text.text != _itemText) {
              e.text.text = _itemText;
              e.textShadow.text = _itemTextShadow;
            }
          }
          
          if( e.action == MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff ) {
            // The auto-equip row shows On only when the saved preference is exactly 1, otherwise
            // Off.
            if(PlayerPrefs.GetInt("AutoEquipBetterLoot") == 1) {
              e.text.text = "Auto-equip better loot: On";
              e.textShadow.text = "Auto-equip better loot: On";
            }else{
              e.text.text = "Auto-equip better loot: Off";
              e.textShadow.text = "Auto-equip better loot: Off";
            }
          }
          
          // Trims one visible character per pass and keeps a trailing "..." until the label ends
          // at least 7 pixels inside the row or drops below 5 characters. E.g. "Longsword" becomes
          // "Longswor..." and then "Longswo...".
          while(e.text.GetScreenRect().xMax > e.background.GetScreenRect().xMax-7 && e.text.text.Length >= 5) {
            if(e.text.text.Substring(e.text.text.Length-3) == "...") {
              e.text.text = e.text.text.Substring(0,e.text.text.Length-4) + "...";
            }else{
              e.text.text = e.text.text.Substring(0,e.text.text.Length-1) + "...";
            }
          }
          // The shadow copies the trimmed text before any colour markup is added below, so both
          // layers are cut at the same point.
          e.textShadow.text = e.text.text;
          
          if( e.action == MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff ) {
            // Only the On or Off word is coloured, green or red, and only on the main label.
            e.text.text = e.text.text.Replace("Auto-equip better loot: On", "Auto-equip better loot: <color=#05cb00>On</color>");
            e.text.text = e.text.text.Replace("Auto-equip better loot: Off", "Auto-equip better loot: <color=#cb0000>Off</color>");
          }
            
          // Shadow labels get the same glyphs as the main label without colour tags.
          e.textShadow.text = e.textShadow.text.Replace("<color=#05cb00>•</color>", "•" );
          e.textShadow.text = e.textShadow.text.Replace("<color=#05cb00>✓</color>", "✓" );
          
          if(string.IsNullOrEmpty(e.textColor) == false) {
            e.text.text = "<color="+ e.textColor +">"+ e.text.text +"</color>";
          }
          if(string.IsNullOrEmpty(e.subtextString) == false) {
            // Subtext goes on its own line at size 12, yellow on the label and uncoloured on the
            // shadow.
            e.text.text = e.text.text + "\n<size=12><color=#fcff00>"+ e.subtextString +"</color></size>";
            e.textShadow.text = e.textShadow.text + "\n<size=12>"+ e.subtextString +"</size>";
          }
          
          e.textShadow.text = e.textShadow.text.Replace("<color=#00af08>▲</color>", "▲");
          e.textShadow.text = e.textShadow.text.Replace("<color=#b60000>▼</color>", "▼");
          
          if(e.correspondingGameObject) {
            var _isEquipped = false;
            
            var _itemIsAInventoryItem = (InventoryItem)e.correspondingGameObject.GetComponent(typeof(InventoryItem));
            var _itemIsAWeapon = (Weapon2)e.correspondingGameObject.GetComponent(typeof(Weapon2));
            var _itemIsAShield = (Shield)e.correspondingGameObject.GetComponent(typeof(Shield));
            var _itemIsAHat = (Hat)e.correspondingGameObject.GetComponent(typeof(Hat));
            var _itemIsAOutfit = (Outfit)e.correspondingGameObject.GetComponent(typeof(Outfit));
            
            var _itemIsAEquipmentAttribute = (EquipmentAttributes)e.correspondingGameObject.GetComponent(typeof(EquipmentAttributes));
            
            // Comparison codes as used below: 1 adds a green up arrow, -1 a red down arrow, 2 an
            // orange dash. 0 and -10 add nothing.
            e.betterOrWorseValue = 0;
            
            if(_itemIsAInventoryItem) {
              if(massiveGui.hero.inventory.equippedItem == _itemIsAInventoryItem) {
                _isEquipped = true;
              }else if(_itemIsAWeapon) {
                if( _itemIsAWeapon != massiveGui.hero.inventory.equippedItem ) {
                  // For an Equip row whose weapon shares a tag with the equipped item, the
                  // comparison is against the equipped item. Otherwise the hero's inventory is
                  // searched below.
                  var _heroEquipmentAttributes = (e.action == MassiveGuiPanelItemAction.Equip && _itemIsAWeapon.gameObject.tag == massiveGui.hero.inventory.equippedItem.gameObject.tag) ? (EquipmentAttributes)massiveGui.hero.inventory.equippedItem.gameObject.GetComponent(typeof(EquipmentAttributes)) : null;
                  var _heroEquippedItemCount = 0;
                  
                  if(_heroEquipmentAttributes == null) { 
                    // Picks the inventory item with the highest value of the chosen comparison
                    // attribute among those sharing the weapon's tag, and counts ties. E.g. values
                    // 5, 8, 8 give best 8 with a count of 2.
                    foreach(var i in massiveGui.hero.inventory.items) {
                      if(i.gameObject.tag == _itemIsAWeapon.gameObject.tag) {
                        var _equippableItemAttributes = (EquipmentAttributes)i.gameObject.GetComponent(typeof(EquipmentAttributes));  
                        if( _heroEquipmentAttributes == null ) { 
                          _heroEquipmentAttributes = _equippableItemAttributes;
                          _heroEquippedItemCount = 1;
                        }else{ 
                          if(_equippableItemAttributes.GetValueOfChosenItemComparisonEquipmentAttributeType() > _heroEquipmentAttributes.GetValueOfChosenItemComparisonEquipmentAttributeType()) {
                            _heroEquipmentAttributes = _equippableItemAttributes;
                            _heroEquippedItemCount = 1;
                          }else if( _heroEquipmentAttributes != null && _equippableItemAttributes.GetValueOfChosenItemComparisonEquipmentAttributeType() == _heroEquipmentAttributes.GetValueOfChosenItemComparisonEquipmentAttributeType() ) {
                            _heroEquippedItemCount++;
                          }
                        }          
                      }
                    }
                  }
                  if( _heroEquipmentAttributes != null ) {
                    e.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(
                      e.betterOrWorseValue,
                      _heroEquipmentAttributes,
                      _itemIsAEquipmentAttribute
                    );
                  }else{
                    // With nothing of the same kind to compare against, the weapon counts as
                    // better.
                    e.betterOrWorseValue = 1;
                  }
                  
                  if(e.action == MassiveGuiPanelItemAction.Equip && _itemIsAWeapon.gameObject.tag != massiveGui.hero.inventory.equippedItem.gameObject.tag) {
                    // Equip rows for a weapon of a different tag than the equipped one get no
                    // indicator.
                    e.betterOrWorseValue = -10;
                  }
                  
                  
                  var _heroMaxEquippedItemCount = 1;
                  
                  // Several inventory items tied for best, with an equal result from the
                  // comparison, turn "equal" into the dash code. When the equipped item was used,
                  // the count stays 0 and this never applies.
                  if(_heroEquippedItemCount > _heroMaxEquippedItemCount) {
                    if(e.betterOrWorseValue == 0) {
                      e.betterOrWorseValue = 2; 
                    }
                  }
                }
              }
            }else if(_itemIsAShield) {
              if( _itemIsAShield == massiveGui.hero.shield ) {
                _isEquipped = true;
              }else{
                //get better or worse
                e.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(
                  e.betterOrWorseValue,
                  (EquipmentAttributes)massiveGui.hero.shield.GetComponent(typeof(EquipmentAttributes)),
                  _itemIsAEquipmentAttribute
                );
                
                // An equal shield, hat or outfit likewise becomes the dash code.
                if(e.betterOrWorseValue == 0) {
                  e.betterOrWorseValue = 2; 
                }
              }
            }else if(_itemIsAHat) {
              if(massiveGui.hero.hat == _itemIsAHat) {
                _isEquipped = true;
              }else if(massiveGui.hero.hat) {
                //get better or worse
                e.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(
                  e.betterOrWorseValue,
                  (EquipmentAttributes)massiveGui.hero.hat.GetComponent(typeof(EquipmentAttributes)),
                  _itemIsAEquipmentAttribute
                );
                if(e.betterOrWorseValue == 0) {
                  e.betterOrWorseValue = 2; 
                }
              }else if(!massiveGui.hero.hat) {
                //item is better
                e.betterOrWorseValue = 1;
              }
            }else if(_itemIsAOutfit) {
              if(massiveGui.hero.outfit == _itemIsAOutfit) {
                _isEquipped = true;
              }else{
                //get better or worse
                e.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(
                  e.betterOrWorseValue,
                  (EquipmentAttributes)massiveGui.hero.outfit.GetComponent(typeof(EquipmentAttributes)),
                  _itemIsAEquipmentAttribute
                );
                if(e.betterOrWorseValue == 0) {
                  e.betterOrWorseValue = 2; 
                }
              }
            }
            
            // Sell rows drop the up arrow. Purchase rows keep only the up arrow. All other rows
            // drop the dash, so the dash survives only on Sell rows.
            if(e.action == MassiveGuiPanelItemAction.Sell) {
              if( e.betterOrWorseValue == 1 ) {
                e.betterOrWorseValue = -10;
              }
            }else if(e.action == MassiveGuiPanelItemAction.Purchase) {
              if( e.betterOrWorseValue == -1 || e.betterOrWorseValue == 0 || e.betterOrWorseValue == 2 ) {
                e.betterOrWorseValue = -10;
              }
            }else{
              if(e.betterOrWorseValue == 2) {
                e.betterOrWorseValue = -10;
              }
            }
            
            if(e.betterOrWorseValue == 1) {
              e.text.text = e.text.text + " <size=11><color=#00af08>▲</color></size>"; //Colored subtitle
              e.textShadow.text = e.textShadow.text + " <size=11>▲</size>"; //Colored subtitle for text shadow
            }else if(e.betterOrWorseValue == -1) {
              e.text.text = e.text.text + " <size=11><color=#b60000>▼</color></size>"; //Colored subtitle
              e.textShadow.text = e.textShadow.text + " <size=11>▼</size>"; //Colored subtitle for text shadow
            }else if(e.betterOrWorseValue == 2) {
              e.text.text = e.text.text + " <size=13><color=#e18400>–</color></size>"; //Colored subtitle
              e.textShadow.text = e.textShadow.text + " <size=13>–</size>"; //Colored subtitle for text shadow
            }
            
            if(_isEquipped) {
            
              // Rows with stars put the equipped tag on the same line after a space; rows without
              // stars put it on a new line.
              if(e.stars > 0) {
                e.text.text = e.text.text + " ";
                e.textShadow.text = e.textShadow.text + " ";
              }else{
                e.text.text = e.text.text + "\n";
                e.textShadow.text = e.textShadow.text + "\n";
              }
              
              e.text.text = e.text.text + "<size=12><color="+ massiveGui.equippedColor +">[Equipped]</color></size>";
              e.textShadow.text = e.textShadow.text + "<size=12>[Equipped]</size>";
            }
          }
          // Only rows on the shown page are active.
          e.gameObject.SetActive(true);
        }else{
          e.gameObject.SetActive(false);
        }
      }
      
      // Pages are assigned in list order, so the last row's page plus one is the page count.
      var _pageCount = massiveGui.currentCategory.items[massiveGui.currentCategory.items.Count-1].page + 1;
      
      pageIndicator.text = string.Empty;
      
      // A single page shows no dots. Otherwise the current page is a plain dot and every other
      // page a grey one, e.g. three pages on page 1 give grey, plain, grey.
      if(_pageCount > 1) {
        for(var i = 0; i < _pageCount; i++) {
          if( i == itemNumOnPage ) {
            pageIndicator.text = pageIndicator.text + "• ";
          }else{
            pageIndicator.text = pageIndicator.text + "<color=#545454>•</color> ";
          }
        }
      }
    }else{
      pageIndicator.text = string.Empty;
    }
  }
  #endregion
  
  #region createitem()
  public override MassiveGuiPanelItem CreateItem(string itemName, string itemNameColor, string detailText, GameObject correspondingObject, MassiveGuiCategory category, Hero cgoBelongsToHero) {
    
    //Instanciate from prefab and return instance
    var panelItem = (MassiveGuiPanelItem)((GameObject)Instantiate(itemPrefab)).GetComponent(typeof(MassiveGuiPanelItem));
    // Each row is parented to its category's transform with local y set to 0; UpdateItemPositions
    // does the actual placement.
    panelItem.transform.parent = category.transform;
    var _rowHeight = 0;
    panelItem.transform.localPosition = new Vector3(panelItem.transform.localPosition.x, _rowHeight, panelItem.transform.localPosition.z);
    
    panelItem.stars = 0;
    
    var _rarityColor = 1;
    var _itemIsAEquipmentAttribute = (EquipmentAttributes)null;
    if(correspondingObject) {
      _itemIsAEquipmentAttribute = (EquipmentAttributes)correspondingObject.GetComponent(typeof(EquipmentAttributes));
      if(_itemIsAEquipmentAttribute) {
        _rarityColor = _itemIsAEquipmentAttribute.rarity;
        // Stars mirror the linked object's rarity and later decide whether the equipped tag shares
        // the label's line.
        panelItem.stars = _itemIsAEquipmentAttribute.rarity;
      }
    }
    _rarityColor = _rarityColor - 1;
    
    if(_rarityColor > massiveGui.panelItemBackgroundRarityColors.Count-1) {
      _rarityColor = massiveGui.panelItemBackgroundRarityColors.Count-1;
    }
    _rarityColor = 0;
    panelItem.background.color = massiveGui.panelItemBackgroundRarityColors[_rarityColor];
    
    panelItem.correspondingGameObject = correspondingObject;
    panelItem.SetText(itemName, itemNameColor);
    panelItem.detailText = detailText;
    
    
    //If its the first item then select it
    category.items.Add(panelItem);
    if(category.items.Count == 1) {
      category.SetSelectedItem(panelItem);
    }
    
    //Set item icon to what it is going to be
    if(correspondingObject) {
      // The icon is shown only when the linked object supplies an icon texture. An active icon
      // makes UpdateItemPositions shift the label right.
      var _cgoVars = (MassiveGuiPanelItemVars)correspondingObject.GetComponent(typeof(MassiveGuiPanelItemVars));
      if(_cgoVars && _cgoVars.iconTexture) {
        panelItem.icon.texture = _cgoVars.iconTexture;
        panelItem.icon.gameObject.SetActive( true );
      }
    }
    
    return panelItem;
  }
  #endregion
}
