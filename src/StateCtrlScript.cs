/*
 * Runs the status screen: Start fills two boards with 18 apple buttons, each tagged with its index
 * through FruitStruct, and horizontal swipes flip between pages 1 to 3 with wrap-around. Tapping a
 * collected apple fills page 4 with its name, count, price and picture until InfoReturnPage goes
 * back. Each enable refreshes the apple icons and sets the static CollectComplete, which shows or
 * hides the share button.
 */
using UnityEngine;

public class StateCtrlScript : MonoBehaviour {
	
	public UIPanelManager stateMenu;
	public GameObject AppleBtn;
	
	/// <summary>
	/// True only when every checked AppleGained entry is non-zero, as computed in OnEnable.
	/// </summary>
	public static bool CollectComplete = false;
	
	private DataContraler DataCtrl;
	private int page = 1;
	private float PageChangeTime;
	private SoundPlayer SP;
	
	private UIButton FBBtn;
	private bool infopageOn;
	
	void Awake()
	{
		DataCtrl = GameObject.Find("DataContraler").GetComponent<DataContraler>();
		FBBtn = GameObject.Find("FBBtn").GetComponent<UIButton>();
		FBBtn.AddInputDelegate(FBPostEvent);
		// The share button stays hidden and inactive until OnEnable finds the collection complete.
		FBBtn.controlIsEnabled = false;
		FBBtn.gameObject.active = false;
		
		

	}
	
	// Use this for initialization
	void Start () {
		page = 1;
		setPage(1);
		SP = GameObject.Find("GameContraler").GetComponent<SoundPlayer>();
		GameObject Board;
		int i=0;
		Board = GameObject.Find("AppleBoard1");
		//Initi Board
		for(; i < 9; i++)
		{
			GameObject NewApple = (GameObject)Instantiate(AppleBtn);
			NewApple.name = "AppleInfo"+i;
			NewApple.transform.parent = Board.transform;
			// Buttons sit in a 3 x 3 grid using integer division, e.g. i = 5 gives (2, -1); board
			// 2 does the same with i - 9.
			NewApple.transform.localPosition = new Vector3(i%3,-i/3,-0.001f);
			NewApple.GetComponentInChildren<TextMesh>().text = "NO."+(i+1);
			UIButton infoBtn = NewApple.GetComponentInChildren<UIButton>();
			infoBtn.AddInputDelegate(BtnInputEvent);
			infoBtn.gameObject.AddComponent("FruitStruct");
			infoBtn.gameObject.GetComponent<FruitStruct>().Kind = i;
			// Frame i + 1 shows a collected apple and frame 0 an uncollected one; AppleGained must
			// hold at least 18 entries here.
			if (DataCtrl.save.AppleGained[i] > 0)
			{
				NewApple.GetComponent<PackedSprite>().PlayAnim(i+1);
			}
			else
			{
				NewApple.GetComponent<PackedSprite>().PlayAnim(0);
			}
		}
		//Board 2
		Board = GameObject.Find("AppleBoard2");
		for(; i < 18; i++)
		{
			GameObject NewApple = (GameObject)Instantiate(AppleBtn);
			NewApple.name = "AppleInfo"+i;
			NewApple.transform.parent = Board.transform;
			NewApple.transform.localPosition = new Vector3((i-9)%3,-(i-9)/3,-0.001f);
			NewApple.GetComponentInChildren<TextMesh>().text = "NO."+(i+1);
			UIButton infoBtn = NewApple.GetComponentInChildren<UIButton>();
			infoBtn.AddInputDelegate(BtnInputEvent);
			infoBtn.gameObject.AddComponent("FruitStruct");
			infoBtn.gameObject.GetComponent<FruitStruct>().Kind = i;
			if (DataCtrl.save.AppleGained[i] > 0)
			{
				NewApple.GetComponent<PackedSprite>().PlayAnim(i+1);
			}
			else
			{
				NewApple.GetComponent<PackedSprite>().PlayAnim(0);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Swipes are ignored while the detail page is open or within 0.5 s of the last page
		// change.
		if (!infopageOn  && PageChangeTime < Time.time)
		{
			if (Input.touchCount > 0) {
				if (Input.GetTouch(0).phase == TouchPhase.Moved && page <= 3)
				{
					// A rightward swipe goes back a page and a leftward one forward; page 0 wraps
					// to 3 and 4 to 1. Movement of 5 pixels or less returns without starting the
					// cooldown.
					if (Input.GetTouch(0).deltaPosition.x > 5)
					{
						page = page-1;
					}
					else if(Input.GetTouch(0).deltaPosition.x < -5)
					{
						page ++;
					}
					else
					{
						return;				
					}
					if (page > 3)
					{
						page = 1;
					}
					if (page < 1)
					{
						page = 3;
					}
					setPage(page);
					PageChangeTime = Time.time + 0.5f;
					stateMenu.BringIn(page);
				}
			}
		}
	}
	
	void OnEnable()
	{
		setPage(1);
		infopageOn = false;
		stateMenu.BringIn(1);
		
		CollectComplete = true;
		for (int i = 0; i < 18; i++)
		{
			GameObject TmpAppleBtn = GameObject.Find("AppleInfo"+i);
			// On the first enable, which comes before Start, the buttons do not exist yet and
			// Start sets their frames; later enables only switch newly collected apples to their
			// picture.
			if (TmpAppleBtn)
			{
				if (DataCtrl.save.AppleGained[i] != 0)
				{
					TmpAppleBtn.GetComponent<PackedSprite>().PlayAnim(i+1);
				}
			}
			if (DataCtrl)
			{
				if (i < DataCtrl.save.AppleGained.Length)
				{
					if (DataCtrl.save.AppleGained[i] == 0)
					{
						CollectComplete = false;
					}
				}	
			}	
		}
		Debug.Log(CollectComplete+" "+FBBtn);
		if (FBBtn) {
			FBBtn.gameObject.active = CollectComplete;
			FBBtn.controlIsEnabled = CollectComplete;
		}
	}
	
	void BtnInputEvent(ref POINTER_INFO ptr) {
		switch(ptr.evt) {
			case POINTER_INFO.INPUT_EVENT.MOVE:
			{
				break;
			}
			case POINTER_INFO.INPUT_EVENT.PRESS:
			{
				break;
			}
			case POINTER_INFO.INPUT_EVENT.TAP:
			{
				// Only a tap acts; moves and presses are ignored.
				UIBtnTapEvent(ptr.targetObj);
				break;
			}
		}
	}
	
	void FBPostEvent(ref POINTER_INFO ptr) {
		switch(ptr.evt) {
		case POINTER_INFO.INPUT_EVENT.TAP:
		{
			GameObject FBPost = GameObject.Find("FaceBookPoster");
			FBPost.GetComponent<FaceBookPoster>().LoginPost();
			break;
		}
		}
	}
	
	void UIBtnTapEvent(IUIObject obj)
	{
		SP.PlaySound(5);
		UIButton BtnObj = (UIButton)obj;
		int FruitKind = BtnObj.gameObject.GetComponent<FruitStruct>().Kind;
		// The tap sound has already played, but an uncollected apple shows no details.
		if (DataCtrl.save.AppleGained[FruitKind] == 0)
		{
			return;
		}
		StringData FruitNames = new StringData();
		// AppleNames rows start at 1 for kind 0, and the column is the current language index.
		GameObject.Find("AppleInfoName").GetComponent<SpriteText>().Text = FruitNames.AppleNames[FruitKind+1,DataCtrl.Lang.Language];
		GameObject.Find("AppleGater").GetComponent<TextMesh>().text = ""+DataCtrl.save.AppleGained[FruitKind];	
		GameObject.Find("ApplePrice").GetComponent<TextMesh>().text = ""+DataCtrl.Data.AppleData[FruitKind].SellPrice+"G";
		GameObject.Find("ApplesPhoto").GetComponent<PackedSprite>().PlayAnim(FruitKind+1);
		stateMenu.BringIn(4);
		infopageOn = true;
	}
	
	public void InfoReturnPage()
	{
		stateMenu.BringIn(page);
		infopageOn = false;
	}
	
	public void setPage(int iPage)
	{
		page = iPage;
		for (int i = 0; i < 3; i++)
		{
			GameObject.Find("PageBall"+(i+1)).GetComponent<PackedSprite>().PlayAnim(0);	
		}
		GameObject.Find("PageBall"+page).GetComponent<PackedSprite>().PlayAnim(1);
	}
}
