using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
public class ControllerSetup : MonoBehaviour {
	
	public ControllerSetupButton up;
	public ControllerSetupButton down;
	public ControllerSetupButton left;
	public ControllerSetupButton right;
	public ControllerSetupButton select;
	public ControllerSetupButton start;
	public ControllerSetupButton triangle;
	public ControllerSetupButton circle;
	public ControllerSetupButton cross;
	public ControllerSetupButton square;
	public ControllerSetupButton l1;
	public ControllerSetupButton l2;
	public ControllerSetupButton l3;
	public ControllerSetupButton r1;
	public ControllerSetupButton r2;
	public ControllerSetupButton r3;
	public List<ControllerSetupButton> buttons = new List<ControllerSetupButton>();
	public List< KeyCode > keyCodes = new List< KeyCode >();
	public List< string > axisNames = new List< string >();
	public int currentIndex = 0;
	public IxreNex ixreNex;
	public bool zoomingCamera = false;
	public bool zoomingIn = false;
	public SmoothStepHelper zoomSsh;
	public Vector3 cameraContainerOrigPosition;
	public Hero hero;
	public GameObject roomCenterPoint;
	public bool isXboxGamepad = false;

	public virtual void  Start (){
		this.buttons.Add(this.up);
		this.buttons.Add(this.down);
		this.buttons.Add(this.left);
		this.buttons.Add(this.right);
		this.buttons.Add(this.select);
		this.buttons.Add(this.start);
		this.buttons.Add(this.triangle);
		this.buttons.Add(this.circle);
		this.buttons.Add(this.cross);
		this.buttons.Add(this.square);
		this.buttons.Add(this.l1);
		this.buttons.Add(this.l2);
		this.buttons.Add(this.l3);
		this.buttons.Add(this.r1);
		this.buttons.Add(this.r2);
		this.buttons.Add(this.r3);
		GetComponent<ControllerSetup>().enabled = false;
	}

	public virtual void  Begin ( Hero newHero  ){
		this.keyCodes.Clear();
		this.axisNames.Clear();

		GetComponent<BoxCollider2D>().enabled = false;
		this.currentIndex = 0;
		var c = GetComponent<ControllerSetup>();
		this.ixreNex.PrepForControllerSetup(c);
		this.hero = newHero;
		((ObjectIsFlipping)this.hero.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.ixreNex.transform.position.x);
		this.hero.currentConversation = c.ixreNex.conversation;
		this.hero.currentConversation.enabled = true;
		this.zoomingCamera = true;
		this.zoomingIn = true;
		this.zoomSsh = SmoothStepHelper.CreateWithDuration(1.15f);
		this.hero.ui.cameraContainer.enabled = false;
		this.cameraContainerOrigPosition = this.hero.ui.cameraContainer.transform.position;
		c.enabled = true;
	}

	public virtual void  ZoomOut (){
		this.zoomingCamera = true;
		this.zoomingIn = false;
		this.zoomSsh = SmoothStepHelper.CreateWithDuration(1.15f);
		this.hero.ui.cameraContainer.enabled = true;
	}

	public virtual void  Finish (){
		GetComponent<BoxCollider2D>().enabled = true;
		ZoomOut();
	}

	public virtual void  Update (){ }
}
