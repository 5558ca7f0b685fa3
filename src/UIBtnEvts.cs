/*
 * Handles the game's UI buttons: switching main tabs and shop pages, choosing a pet interaction
 * mode, buying level-ups and store items, sending growth taps to the tree, and muting audio. Start
 * wires the four fertilizer buttons and the audio switch to delegates, finds the DataContraler and
 * SoundPlayer by object name, and shows main panel 2. Most handlers change InputCtrl's mode, bring
 * panels in or out, read or write DataCtrl's save values, and play a sound through SP.
 * currentPanel records which main panel is shown, so tapping the current tab again does not replay
 * the transition.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBtnEvts : MonoBehaviour {

    public UIPanelManager panelManager;
    public UIPanelManager StatePanelManager;
    public UIPanelManager shopPanelManager;
    public UIPanelManager GainManager;
    public UIButton fertilizer_1;
    public UIButton fertilizer_2;
    public UIButton fertilizer_3;
    public UIButton fertilizer_4;

    public MiniGameTree MGT;
    public InputContral InputCtrl;
    private DataContraler DataCtrl;
    private SoundPlayer SP;
    /// <summary>
    /// Index of the main panel last brought in; it is set to 2 in Start to match the panel shown
    /// there.
    /// </summary>
    public int currentPanel =0;
    /// <summary>
    /// Volume saved when audio is paused and restored when it resumes; Start fills it so a resume
    /// always has a value.
    /// </summary>
    private float AudioVolume =0;
    private static Dictionary<string, int> d;


	// Use this for initialization
	void Start () {
        AudioVolume = AudioListener.volume;
        fertilizer_1.AddInputDelegate(this.BtnInputEvent);
        fertilizer_2.AddInputDelegate(this.BtnInputEvent);
        fertilizer_3.AddInputDelegate(this.BtnInputEvent);
        fertilizer_4.AddInputDelegate(this.BtnInputEvent);
        // DataCtrl and SP are only assigned here, so handlers that use them need Start to have
        // run.
        DataCtrl = GameObject.Find("DataContraler").GetComponent<DataContraler>();
        SP = GameObject.Find("GameContraler").GetComponent<SoundPlayer>();
        panelManager.BringIn(2);
        currentPanel = 2;
        GameObject AudioSwitch =GameObject.FindWithTag("AudioSwitch");
        if (AudioSwitch)
        {
            AudioSwitch.GetComponent<UIRadioBtn>().SetInputDelegate(Audio);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void BtnInputEvent(ref POINTER_INFO ptr)
    {
        // Only TAP is acted on; press and release fall through without effect.
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            break;
            case POINTER_INFO.INPUT_EVENT.PRESS:
            break;
            case POINTER_INFO.INPUT_EVENT.TAP:
            UIBtnTapEvent (ptr.targetObj);
            break;
        }
    }

    void UIBtnTapEvent(IUIObject obj)
    {
        SP.PlaySound(5);
        UIButton Button = (UIButton)obj;

        // The button's tag string picks the growth amount passed to MGT.addGrow, 1 to 4; any other
        // tag only plays the sound.
        switch (Button.tag)
	    {
            case "1":
            if(this.MGT != null)
            this.MGT.addGrow(1);
            break;
            case "2":
             if (this.MGT != null)
            this.MGT.addGrow(2);
            break;
            case "3":
             if (this.MGT != null)
            this.MGT.addGrow(3);
            break;
            case "4":
             if (this.MGT != null)
            this.MGT.addGrow(4);
            break;
        }
    }

    #region SwithPanel
    void BtnEvent_MainTab_1()
    {
        // The input mode and the pet radio buttons are reset on every tap, even when this tab is
        // already shown; only the panel swap and sound are skipped then.
        this.InputCtrl.SetContral(TGameInput.GI_CameraChange);
        GameObject[] PetButtons = GameObject.FindGameObjectsWithTag("Btn_PetCtrl");
        foreach (GameObject PetButton in PetButtons)
        {
            PetButton.GetComponent<UIRadioBtn>().Value = false;
        }
        
        if (this.currentPanel == 2)
        {
            return;
        }

        this.currentPanel = 2;
        panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        panelManager.BringIn(2);
        SP.PlaySound(6);
    }
    void BtnEvent_MainTab_2()
    {
        // The state sub-panel is reset to page 1 on every tap, before the early return; SetAllData
        // runs only when switching in from another tab.
        this.InputCtrl.SetContral(TGameInput.GI_State);
        this.StatePanelManager.Dismiss();
        this.StatePanelManager.BringIn(1);
                
        if (this.currentPanel == 1)
        {
            return;
        }

        this.currentPanel = 1;
        panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        panelManager.BringIn(1);
        DataCtrl.SetAllData();
        SP.PlaySound(6);
    }
    void BtnEvent_MainTab_3()
    {
        this.InputCtrl.SetContral(TGameInput.GI_MiniGameTree);
        if (this.currentPanel == 3)
        {
            return;
        }

        this.currentPanel = 3;
        panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        panelManager.BringIn(3);
        SP.PlaySound(6);
    }
    void BtnEvent_MainTab_4()
    {
        this.InputCtrl.SetContral(TGameInput.GI_None);
        this.shopPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        // The shop returns to its first page on every tap, even when the shop tab is already open.
        this.shopPanelManager.BringIn(0);
                
        if (this.currentPanel == 4)
        {
            return;
        }

        this.currentPanel = 4;
        panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        panelManager.BringIn(4);
        SP.PlaySound(6);
    }
    void LoadScenes()
    {
        Application.LoadLevel("QQPet");
    }
    #endregion
    void UIBtn_Pet_1_food()
    {
        // The money check is skipped when feed mode is already active, so tapping again to leave
        // the mode is not blocked by a low balance; if money is short of FeedMoney, hint 0 is
        // shown and the mode falls back to camera.
        if (DataCtrl.save.Money < DataCtrl.Data.FeedMoney && this.InputCtrl.InputKind != TGameInput.GI_Feed)
        {
            DataCtrl.PopHint(0);
            this.InputCtrl.SetContral(TGameInput.GI_CameraChange);
            return;
        }
        // If InputCtrl refuses the mode, the radio button is turned back off and camera mode is
        // restored, so the button does not show a mode that is not active.
        if (!this.InputCtrl.SetContral(TGameInput.GI_Feed))
        {
            GameObject.Find("UI_Pet_1_food").GetComponent<UIRadioBtn>().Value = false;
            this.InputCtrl.SetContral(TGameInput.GI_CameraChange);
        }
        SP.PlaySound(5);
    }
    void UIBtn_Pet_2_ball()
    {
        // Same pattern as feeding, with PlayMoney and ball-throw mode.
        if (DataCtrl.save.Money < DataCtrl.Data.PlayMoney && this.InputCtrl.InputKind != TGameInput.GI_BallThrow)
        {
            DataCtrl.PopHint(0);
            this.InputCtrl.SetContral(TGameInput.GI_CameraChange);
            return;
        }
        if (!this.InputCtrl.SetContral(TGameInput.GI_BallThrow))
        {
            GameObject.Find("UI_Pet_2_ball").GetComponent<UIRadioBtn>().Value = false;
            this.InputCtrl.SetContral(TGameInput.GI_CameraChange);
        }
        SP.PlaySound(5);
    }
    void UIBtn_Pet_3_clean()
    {
        if (!this.InputCtrl.SetContral(TGameInput.GI_InterAct))
        {
            GameObject.Find("UI_Pet_3_clean").GetComponent<UIRadioBtn>().Value = false;
            this.InputCtrl.SetContral(TGameInput.GI_CameraChange);
        }
        SP.PlaySound(5);
    }

    void UIBtn_Pet_4_camera()
    {
        if (!this.InputCtrl.SetContral(TGameInput.GI_CameraChange))
        {
            GameObject.Find("UI_Pet_4_camera").GetComponent<UIRadioBtn>().Value = false;
            this.InputCtrl.SetContral(TGameInput.GI_CameraChange);
        }
        SP.PlaySound(5);
    }
    void UI_SP1_Btn1()
    {
        this.shopPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        this.shopPanelManager.BringIn(1);
        SP.PlaySound(6);
    }
    void UI_SP1_Btn2()
    {
        this.shopPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        this.shopPanelManager.BringIn(2);
        SP.PlaySound(6);
    }
    void UI_SP1_Btn3()
    {
        this.shopPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        this.shopPanelManager.BringIn(3);
        SP.PlaySound(6);
    }
    void UI_SP1_Btn4()
    {
        this.shopPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        this.shopPanelManager.BringIn(4);
        SP.PlaySound(6);
    }
    void UI_SP1_ReturnBtn()
    {
        this.shopPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.DOWN);
        this.shopPanelManager.BringIn(0);
        SP.PlaySound(6);
    }

    void UI_BuyFoodLvUp()
    {
        // Three guards return without a sound: the food level must stay below the player's level,
        // is capped at 10, and the player must afford the next step.
        if (DataCtrl.save.Level <= DataCtrl.save.FeedLevel)
        {
            return;
        }

        if (DataCtrl.save.FeedLevel >= 10)
        {
            return;
        }
        
        // The price is read at the current level's index: at FeedLevel 3,
        // PetFoodLvUpData[3].GoldtoLevel is charged and the level becomes 4. Money is deducted
        // first, then the level is raised.
        if (DataCtrl.save.Money < DataCtrl.Data.PetFoodLvUpData[DataCtrl.save.FeedLevel].GoldtoLevel)
        {
            return;
        }
        DataCtrl.SetAttr(Attrs.Attr_Money, DataCtrl.save.Money - DataCtrl.Data.PetFoodLvUpData[DataCtrl.save.FeedLevel].GoldtoLevel);
        DataCtrl.SetAttr(Attrs.Attr_FoodLv, DataCtrl.save.FeedLevel + 1);
        SP.PlaySound(6);
    }
    void UI_BuyFertilizerLvUp()
    {
        // Same guards and order as UI_BuyFoodLvUp, using FertilizerLv and FertilizerLvUpData.
        if (DataCtrl.save.Level <= DataCtrl.save.FertilizerLv)
        {
            return;
        }

        if (DataCtrl.save.FertilizerLv >= 10)
        {
            return;
        }
        
        if (DataCtrl.save.Money < DataCtrl.Data.FertilizerLvUpData[DataCtrl.save.FertilizerLv].GoldtoLevel)
        {
            return;
        }
        DataCtrl.SetAttr(Attrs.Attr_Money, DataCtrl.save.Money - DataCtrl.Data.FertilizerLvUpData[DataCtrl.save.FertilizerLv].GoldtoLevel);
        DataCtrl.SetAttr(Attrs.Attr_FertilizerLv, DataCtrl.save.FertilizerLv + 1);
        SP.PlaySound(6);
    }
    void UI_BuyWaterLvUp()
    {
        // Same guards and order as UI_BuyFoodLvUp, using WaterLevel and WaterwheelLvUpData.
        if (DataCtrl.save.Level <= DataCtrl.save.WaterLevel)
        {
            return;
        }

        if (DataCtrl.save.WaterLevel >= 10)
        {
            return;
        }
        
        if (DataCtrl.save.Money < DataCtrl.Data.WaterwheelLvUpData[DataCtrl.save.WaterLevel].GoldtoLevel)
        {
            return;
        }
        DataCtrl.SetAttr(Attrs.Attr_Money, DataCtrl.save.Money - DataCtrl.Data.WaterwheelLvUpData[DataCtrl.save.WaterLevel].GoldtoLevel);
        DataCtrl.SetAttr(Attrs.Attr_WaterLv, DataCtrl.save.WaterLevel + 1);
        SP.PlaySound(6);
    }




    void UI_RemoveAd()
    {
        // buy takes an item index: 0 here, 1 for curing and 2 for fast growth.
        DataCtrl.buy(0);
        SP.PlaySound(5);
    }
    void UI_CureSick()
    {
        DataCtrl.buy(1);
        SP.PlaySound(5);
    }
    void UI_FastGrow()
    {
        DataCtrl.buy(2);
        SP.PlaySound(5);
    }
    
    void InfoReturnPage()
    {
        GameObject.Find("GameInput").GetComponent<StateCtrlScript>().InfoReturnPage();
        SP.PlaySound(6);
    }
    void GainInfoPage()
    {
        GameObject.Find("GainAppleCtrl").GetComponent<UIPanelManager>().Dismiss();
        SP.PlaySound(6);
    }
    void PopHelp()
    {
        GameObject.Find("GainAppleCtrl").GetComponent<UIPanelManager>().BringIn(2);
        // Also turns off the camera radio button while help is shown.
        GameObject.Find("UI_Pet_4_camera").GetComponent<UIRadioBtn>().Value =false;
        SP.PlaySound(6);
    }
    void Audio(ref POINTER_INFO ptr)
    {
        // Only taps on a UIRadioBtn are handled; comparing exact types means subclasses do not
        // match.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && ptr.targetObj.GetType() == typeof(UIRadioBtn))
        {
            UIRadioBtn Switch = (UIRadioBtn)ptr.targetObj;
					
					
					// Pausing saves the current volume and sets it to 0; resuming restores the
					// saved value.
					AudioListener.pause=!AudioListener.pause;
					if(AudioListener.pause)
					{
							AudioVolume = AudioListener.volume;
							AudioListener.volume=0; 
					
					}
					else
					{
							AudioListener.volume=AudioVolume;
					}
					// The switch reads on while audio plays and off while paused.
					Switch.Value = !AudioListener.pause; 
        }
    }
}
