using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System;

/// <summary>
/// Data containter.
/// Read imported data and control all information.
/// Allow to control attrs by using SetAttr.
/// </summary>
public class DataContraler : MonoBehaviour {
	private const string PLAYERS_FILENAME = "UserSave.bytes";
	
	public GameSaveData 	save; //Save Data
	public DataReader		Data; //Orginal Date
	
	public GameObject		Fallpoo;
	public GameObject		PopItems;
	private string[]		StoreData ={
		"com.lorletix.q_kitty_garden.remove_ads",
		"com.lorletix.q_kitty_garden.curesick",
		"com.lorletix.q_kitty_garden.fastgrow1"
	};
	private bool			GameLoaded=false;
	//Data Date
	private DateTime ExpTime, IllTime;
	private float SaveTime;
	
	//time control
	private float nextMinute;
	
	//Tree Control For reget time
	private MiniGameTree	MGT;
	
	//Lanuage Ctrller
	public  LanguageChanger	Lang;
	
	//Hint Ctrller
	public	HintScript		Hint;
	
	//Sound Player
	public 	SoundPlayer		SP;
	
	//Test Data
	public	int				testData;
	
	/// <summary>
	/// Start this instance.
	/// Initialize Data.
	/// </summary>
	void Start () {
		//Attribute decrement setup
		nextMinute=Time.time+60.0f;
		// Autosave runs every 300 seconds.
		SaveTime=Time.time+300.0f;
		ExpTime	= DateTime.Now;
		IllTime	= DateTime.Now;
		//To avoid bad DataCtrl Class may destroy
		DontDestroyOnLoad(this);
		
		//Read orginal data
		Data=new DataReader();
		Data.LoadAllData();
		
		//Connect to other class
		MGT=GameObject.Find("MiniGame_Tree").GetComponent<MiniGameTree>();
		Lang=GameObject.Find("LanguageChanger").GetComponent<LanguageChanger>();
		SP	=GameObject.Find("GameContraler").GetComponent<SoundPlayer>();
		Hint=GameObject.Find("HintContral").GetComponent<HintScript>();
		
		//Processor
		StoreFacade sf=GameObject.Find("StoreUnit").GetComponent<StoreFacade>();
		sf.PurchaseSucceededEvent+=PurchaseSucceeded;
		sf.PurchaseFailedEvent+=PurchaseFailed;
		sf.PurchaseCanceledEvent+=PurchaseCanceled;		
		
		//Load Data
		LoadPlayer();
		
		//Remove Ad
		if(save.FullVer==1) reMoveAD();
	}
	
	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	void OnApplicationPause(){
		SavePlayer();
	}
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	void OnApplicationQuit(){
		SavePlayer();
	}
	
	/// <summary>
	/// Update this instance.
	/// Controll Attribute Decrement.
	/// </summary>
	void Update(){
		//AutoSave
		if(Time.time>SaveTime){
			SaveTime=Time.time+300.0f;
			SavePlayer();
		}
		//Attribute Decrement
		if(Time.time>nextMinute){
			nextMinute=Time.time+60.0f;
			// Range(0,100) gives 0..99, so DeHunger acts as a percent chance per minute.
			if(UnityEngine.Random.Range(0,100)<Data.DeHunger)	SetAttr(Attrs.Attr_Feed,	(save.FeedValue-1));
			if(UnityEngine.Random.Range(0,100)<Data.PuppyDatamood.Mood_AutoUPChance){
				int MoodValue=save.HeartValue+Data.PuppyDatamood.Mood_AutoValue;
				// If mood is already above this cap, this branch lowers it to the cap.
				if(MoodValue>Data.PuppyDatamood.Max_Mood_AutoUPValue){
					MoodValue=Data.PuppyDatamood.Max_Mood_AutoUPValue;
				}
				SetAttr(Attrs.Attr_Heart,	MoodValue);
			}
			else{
				SetAttr(Attrs.Attr_Heart,	(save.HeartValue-Data.PuppyDatamood.Mood_AutoValue));
			}
		}
	}
	
	/// <summary>
	/// Sets the attribute.
	/// Main Function.
	/// </summary>
	/// <param name='attrs'>
	/// Target to controll.
	/// </param>
	/// <param name='value'>
	/// Target's value.
	/// </param>
	public void SetAttr(Attrs attrs, int value){
		switch(attrs){
			case Attrs.Attr_Lv:
				if(value > 10) value = 10;
				// Popups only appear after loading, so restoring the save in SetAllData shows
				// none.
				if((value>save.Level)&&GameLoaded){
					GameObject Items=Instantiate(PopItems) as GameObject;
					PopUpScript tmpScript=Items.GetComponent<PopUpScript>();
					tmpScript.setValue(0,0); //ID 0 :Level Up 
				}
				if(value != save.Level) SP.PlaySound(4);
				save.Level=value;
				GameObject.Find("CatLv").GetComponent<TextMesh>().text="Level "+value;
				//Clear Food 
				this.SetAttr(Attrs.Attr_FertilizerLv,this.save.FertilizerLv);
				this.SetAttr(Attrs.Attr_FoodLv,this.save.FeedLevel);
				this.SetAttr(Attrs.Attr_WaterLv,this.save.WaterLevel);
			break;
			case Attrs.Attr_Exp:
				value=0;
				float expper=0.0f;
				// Exp accrues only while the food level is at least the pet level; otherwise
				// progress is reset.
				if(save.Level<=save.FeedLevel){
					//Exp Inc
					if((save.IllState==0)&&(save.FeedValue!=0)){
						TimeSpan tmpTime=DateTime.Now.Subtract(ExpTime);
						// ExpTime moves forward with each credit so no second is counted twice.
						if(tmpTime.TotalSeconds>1){
							ExpTime = DateTime.Now;
							save.ExpSec=save.ExpSec+(float)tmpTime.TotalSeconds; 
							if((save.ExpSec>= (Data.PuppyData[save.Level-1].GrowTime * 60))&&(save.Level<10)){
								SetAttr(Attrs.Attr_Lv,(save.Level+1));
								save.ExpSec=0;
							}
						}
					}
					// With GrowTime 5 minutes and ExpSec 150, 150/300 = 0.5, shown as 50%.
					expper=save.ExpSec/(Data.PuppyData[save.Level-1].GrowTime*60);
					if(expper>1.0f) expper=1.0f;
					value=(int)System.Math.Round(expper*100.0f);
				}
				else{
					save.ExpSec=0.0f;
				}
				GameObject.FindGameObjectWithTag("Attr_Exp").GetComponent<TextMesh>().text=""+value+"%";
				GameObject.FindGameObjectWithTag("Bar_Exp").GetComponent<UISlider>().Value=expper;
			break;
			case Attrs.Attr_AppleGrow:
				float LeftGrowTime=0.0f;
				//If Growing Avalible
				if(save.AppleGrowTime>DateTime.Now){
					//Set Progress Bar
					TimeSpan tmpTime=save.AppleGrowTime.Subtract(DateTime.Now);
					// This is the fraction of the grow still left, with totalGrowTime in seconds:
					// FastGrow's 600 with 300s left gives 0.5.
					LeftGrowTime=(float)(tmpTime.TotalSeconds/save.totalGrowTime);
				}
				GameObject.Find("AppleBar").GetComponent<UISlider>().Value=LeftGrowTime;
				//Count Down Text
				SpriteText GrowSecText=GameObject.Find("FertilizerSec").GetComponent<SpriteText>();
				if(save.AppleGrowTime>save.LastAppleGrowTime){
					//Check diff time and ajust last time
					TimeSpan tmpTime;
					if(save.AppleGrowTime>DateTime.Now){
						tmpTime=DateTime.Now.Subtract(save.LastAppleGrowTime);
					}
					else {
						//Counting finishn Last time fix to GrowTime
						tmpTime=save.AppleGrowTime.Subtract(save.LastAppleGrowTime);	
					}
					//Grow Speed
					int growsec;
					// ID 5 is set only by FastGrow and ticks every 3 seconds.
					if(save.FertilizerID==5) growsec=3; //Over Cloock
					else {
						// WaterLevel is kept in 1..10 by Attr_WaterLv, so the index is 0..9.
						growsec=Data.WaterwheelLvUpData[save.WaterLevel-1].GrowSecends;
					}
					// Only whole growsec steps are credited. LastAppleGrowTime moves by exactly
					// those steps, so the remainder carries over: 12.5s at growsec 5 gives 2
					// grows, moves 10s and leaves 2.5s.
					if(tmpTime.TotalSeconds>growsec){
						int growtimes=(int)(tmpTime.TotalSeconds/growsec);
						save.LastAppleGrowTime=save.LastAppleGrowTime.AddSeconds(growsec*growtimes);
						tmpTime=tmpTime.Subtract(TimeSpan.FromSeconds(growsec*growtimes));
						for(int i=0;i<growtimes;i++) MGT.TreeGrow();
					}
					//Set Count Down Text
					int downsecond=(int)Math.Floor(growsec-tmpTime.TotalSeconds)+1;
					//Abuse
					if(downsecond<0) downsecond=0;
					GrowSecText.Text=downsecond+"";
					GrowSecText.Hide(false);
				}
				//Award
				if(save.AppleGrowTime<DateTime.Now){
					save.LastAppleGrowTime=DateTime.Now;
					save.FertilizerID=0;
					GrowSecText.Hide(true);
				}
				//Re-set The Botton Grid
				for(int i=1;i<=4;i++)	
					GameObject.Find("Btn_Fertilizer_"+i).GetComponent<UIButton>().controlIsEnabled=true;
				// Only IDs 1..4 have buttons; ID 5 has none to disable.
				if((save.FertilizerID>0)&&(save.FertilizerID<5))
					GameObject.Find("Btn_Fertilizer_"+save.FertilizerID).GetComponent<UIButton>().controlIsEnabled=false;
			break;
			case Attrs.Attr_Money:
				if(value != save.Money) SP.PlaySound(3);
				if(value > 999999) value=999999;
				if(value < 0) value=0;
				save.Money=value;
				GameObject[] moneyObj=GameObject.FindGameObjectsWithTag("Attr_Money");
				foreach(GameObject mo in moneyObj)
					mo.GetComponent<SpriteText>().Text=value+"G";
			break;
			case Attrs.Attr_Feed:
				if(value > Data.FeedLimit) value =Data.FeedLimit;
				if(value < 0) value=0;
				// ExpTime is reset when food empties or is refilled, so time without food is not
				// credited as exp.
				if(value==0) ExpTime=DateTime.Now;
				if((value>save.FeedValue)&&GameLoaded){
					GameObject Items=Instantiate(PopItems) as GameObject;
					PopUpScript tmpScript=Items.GetComponent<PopUpScript>();
					tmpScript.setValue(1,value-save.FeedValue); //ID 1 :Feed 
					ExpTime=DateTime.Now;
				}
				save.FeedValue=value;
				GameObject[] feedObj=GameObject.FindGameObjectsWithTag("Attr_Feed");
				foreach(GameObject mo in feedObj)
					mo.GetComponent<TextMesh>().text=""+value+"/"+Data.FeedLimit;
				feedObj=GameObject.FindGameObjectsWithTag("Bar_Feed");
				foreach(GameObject mo in feedObj)
					mo.GetComponent<UISlider>().Value=1.0f*value/Data.FeedLimit;
			break;
			case Attrs.Attr_Heart:
				if(value > Data.HeartLimit) value =Data.HeartLimit;
				if(value < 0) value=0;
				if((value>save.HeartValue)&&GameLoaded){
					GameObject Items=Instantiate(PopItems) as GameObject;
					PopUpScript tmpScript=Items.GetComponent<PopUpScript>();
					tmpScript.setValue(2,value-save.HeartValue); //ID 2 :Mood 
				}
				save.HeartValue=value;
				GameObject[] heartObj=GameObject.FindGameObjectsWithTag("Attr_Heart");
				foreach(GameObject mo in heartObj)
					mo.GetComponent<TextMesh>().text=""+value+"/"+Data.HeartLimit;
				heartObj=GameObject.FindGameObjectsWithTag("Bar_Heart");
				foreach(GameObject mo in heartObj)
					mo.GetComponent<UISlider>().Value=1.0f*value/Data.HeartLimit;
			break;
			case Attrs.Attr_Clean:
				//Process
				if(value*10 >Data.CleanLimit) value =Data.CleanLimit/10;
				if(value < 0) value=0;
				//Exp Clean
				if(value==0) SetAttr(Attrs.Attr_Exp,0);
				//Ajust
				if((value>save.CleanValus)&&GameLoaded){
					GameObject Items=Instantiate(PopItems) as GameObject;
					PopUpScript tmpScript=Items.GetComponent<PopUpScript>();
					tmpScript.setValue(3,(value-save.CleanValus)*10); //ID 3 :Clean 
				}
				save.CleanValus=value;
				
				//Disaply
				GameObject[] cleanObj=GameObject.FindGameObjectsWithTag("Attr_Clean");
				foreach(GameObject mo in cleanObj)
					mo.GetComponent<TextMesh>().text=""+(value*10)+"/"+Data.CleanLimit;
				cleanObj=GameObject.FindGameObjectsWithTag("Bar_Clean");
				foreach(GameObject mo in cleanObj)
					mo.GetComponent<UISlider>().Value=10.0f*value/Data.CleanLimit;
				//Ill Check
				//Caculated From Cleaness
				if(save.CleanValus==0)
					save.IllState=1;   //+Ill Ready
				// Illness goes 0 to 1 when clean hits 0, then 1 to 2 (sick) once clean is restored
				// to full.
				if((save.IllState==1)&&(save.CleanValus==Data.CleanLimit/10)){
					save.IllState=2;  //Ill
					save.IllSec=0;
					IllTime=DateTime.Now;
					SetAttr(Attrs.Attr_Ill,0);
				}
			break;
			case Attrs.Attr_Ill:
				float remainderTime=0.0f;  //percentage
				//Ill State
				if(save.IllState==2){  // Sick
					if(save.IllSec<Data.illrecover*60){
						TimeSpan tmpTime=DateTime.Now.Subtract(IllTime);
						if(tmpTime.TotalSeconds>1){
							IllTime = DateTime.Now;
							save.IllSec=save.IllSec+(float)tmpTime.TotalSeconds;
							if(save.IllSec>=Data.illrecover * 60 ){
								save.IllState=0; //No Longer Ill
								save.IllSec=0;
								GameObject.Find("IllBar").GetComponent<UISlider>().Hide(true);
								//Switch Text
								GameObject.FindGameObjectWithTag("Attr_Clean").GetComponent<TextMesh>().text=""+(this.save.CleanValus*10)+"/"+Data.CleanLimit;
								// Returns before the shared display code. The bar is already
								// hidden and the clean text is restored above.
								return; //already Goout Ill
							}
						}
						//Count down text setup
						int downtime=(int)Math.Round(Data.illrecover * 60-save.IllSec);
						remainderTime=1.0f-(save.IllSec/(Data.illrecover*60));
						//Disp
						TimeSpan downSpan=TimeSpan.FromSeconds(downtime);
						// The duration is shown as a time of day, so only the part under 24 hours
						// appears.
						GameObject.FindGameObjectWithTag("Attr_Clean").GetComponent<TextMesh>().text=new DateTime(downSpan.Ticks).ToString("HH:mm:ss");
					}
				}
				//Display
				UISlider tmpSlider=GameObject.Find("IllBar").GetComponent<UISlider>();
				tmpSlider.Value=remainderTime;
				tmpSlider.Hide(!(save.IllState==2));
				
			break;
			case Attrs.Attr_FoodLv:
				if(value>10) value=10;
				if(value < 1) value=1;
				//Set Exp Sec
				if((value>save.FeedLevel)&&(value==save.Level)) {
					save.ExpSec=0.0f;
					ExpTime=DateTime.Now;
				}
				save.FeedLevel=value;
				//Disp
				SpriteText tmpText=GameObject.Find("SP2_F2_T2").GetComponent<SpriteText>();
				if(value==10)
					tmpText.Text="MAX";
				else
					tmpText.Text=Lang.LangString.ReplaceWord[0,Lang.Language]+(value+1);
				tmpText=GameObject.Find("SP2_F1_T1").GetComponent<SpriteText>();
				tmpText.Text=Lang.LangString.ReplaceWord[1,Lang.Language]+value;
				tmpText=GameObject.Find("SP2_F3_T1").GetComponent<SpriteText>();
				if(value==10)
					tmpText.Text="MAX";
				else 
					tmpText.Text=Data.PetFoodLvUpData[value].GoldtoLevel+"G";	
				//Action
				GameObject.Find("SP2_BuyBtn").GetComponent<UIButton>().controlIsEnabled=((value<10)&&(value<save.Level));
			break;
			case Attrs.Attr_FertilizerLv:
				if(value>10) value=10;
				if(value < 1) value=1;
				save.FertilizerLv=value;
				//Disp
				SpriteText fertText=GameObject.Find("SP4_F2_T2").GetComponent<SpriteText>();
				if(value==10)
					fertText.Text="MAX";
				else
					fertText.Text=Lang.LangString.ReplaceWord[0,Lang.Language]+(value+1);
				fertText=GameObject.Find("SP4_F1_T1").GetComponent<SpriteText>();
				fertText.Text=Lang.LangString.ReplaceWord[3,Lang.Language]+value;
				fertText=GameObject.Find("SP4_F3_T1").GetComponent<SpriteText>();
				if(value==10)
					fertText.Text="MAX";
				else 
					fertText.Text=Data.FertilizerLvUpData[value].GoldtoLevel+"G";	
				//Action
				GameObject.Find("SP4_BuyBtn").GetComponent<UIButton>().controlIsEnabled=((value<10)&&(value<save.Level));
			break;
			case Attrs.Attr_WaterLv:
				if(value>10) value=10;
				if(value < 1) value=1;
				save.WaterLevel=value;
				//Disp
				SpriteText waterText=GameObject.Find("SP3_F2_T2").GetComponent<SpriteText>();
				if(value==10)
					waterText.Text="MAX";
				else
					waterText.Text=Lang.LangString.ReplaceWord[0,Lang.Language]+(value+1);
				waterText=GameObject.Find("SP3_F1_T1").GetComponent<SpriteText>();
				waterText.Text=Lang.LangString.ReplaceWord[2,Lang.Language]+value;
				waterText=GameObject.Find("SP3_F3_T1").GetComponent<SpriteText>();
				if(value==10)
					waterText.Text="MAX";
				else 
					waterText.Text=Data.WaterwheelLvUpData[value].GoldtoLevel+"G";	
				//Action
				GameObject.Find("SP3_BuyBtn").GetComponent<UIButton>().controlIsEnabled=((value<10)&&(value<save.Level));
			break;
		}
	}
	
	/// <summary>
	/// Inits the save.
	/// Setuping a new game.
	/// </summary>
	public void InitSave()
	{
		save=new GameSaveData();
		save.Money=Data.initGold;
		save.Level=1;
		save.ExpSec=0.0f;
		save.HeartValue=50;
		save.FeedValue=50;
		save.CleanValus=10;
		save.FeedLevel=1;
		save.FertilizerLv=1;
		save.WaterLevel=1;
		save.SaveTime=DateTime.Now;
		save.LastAppleGrowTime=DateTime.Now;
		save.AppleGrowTime=DateTime.Now;
		// Holds 18 entries, matching the apple loop in BallGetApple.
		save.AppleGained=new int[18];  //Keep is empty
		save.AppleOntree=new int[18];  //Keep is empty
	}
	
	/// <summary>
	/// Saves the player.
	/// Write Savedata to xml serialized file.
	/// </summary>
	public void SavePlayer()
	{
		// Does nothing until loading finishes. The new save made in LoadPlayer is therefore first
		// written at the next pause, quit, autosave or purchase.
		if(!GameLoaded) return;
		
		//Write Time
		save.SaveTime=DateTime.Now;
		
		//Save Path
		string afile=Application.persistentDataPath + "/" + PLAYERS_FILENAME;
		Debug.Log("save saveing "+afile);
		//Write Data
		using( FileStream stream = new FileStream( afile, FileMode.Create ) ) 
		{
			XmlSerializer serializer = new XmlSerializer(typeof(GameSaveData));
			serializer.Serialize( stream, save );
			stream.Close();
		}
		Debug.Log("save saved");
	
	}
	
	/// <summary>
	/// Loads the player.
	/// Read from XML format.
	/// </summary>
	public void LoadPlayer()
	{
		//Save Path
		string afile=Application.persistentDataPath + "/" + PLAYERS_FILENAME;
		Debug.Log("save loading "+afile );
		try
		{
			//read Data
			if ( File.Exists( afile ) )
			{
				using ( FileStream stream = new FileStream(afile, FileMode.Open ) )
				{
					XmlSerializer serializer = new XmlSerializer(typeof(GameSaveData));
					save=(GameSaveData)serializer.Deserialize( stream );
					ReLoadTime();
					Debug.Log("save loaded");
				}
			}
			else
			{
				InitSave();
				SavePlayer();
				Debug.Log("new save created");
			}
		}
		catch ( Exception e )
		{
			Debug.Log( "The file could not be read:" );
			Debug.Log(e.Message);
			// On any read failure, a fresh save is kept in memory; the next save replaces the
			// unreadable file.
			InitSave();
		}
		// The UI refresh runs before GameLoaded is set, so it raises no popups.
		SetAllData();
		this.GameLoaded=true;
	}
	
	/// <summary>
	/// Applies the time passed since the last save.
	/// </summary>
	public void ReLoadTime(){
		//Get diffrence
		TimeSpan tmpTime=DateTime.Now.Subtract(save.SaveTime);
		// If the clock reads earlier than the save time, nothing is applied.
		if(tmpTime.TotalSeconds<=0) return;
		//Exp For Hunger
		int decTimes=(int)tmpTime.TotalMinutes;
		Debug.Log("minutes pass: "+decTimes);
		// Random.Range with ints excludes the maximum, so the factor is 1..DeHunger-1. With 120
		// minutes away and a roll of 20, 0.01*120*20 = 24 food is lost.
		decTimes=(int)(0.01f*decTimes*UnityEngine.Random.Range(1,Data.DeHunger));
		
		//Feed DEC , exceed to exp
		Debug.Log("feeddec t: "+decTimes);
		// If the offline loss would take more food than there is, or the pet is not healthy, food
		// is emptied and exp counts only the fed time.
		if((decTimes>save.FeedValue)||(save.IllState!=0)){
			//Fed seconds: each minute DeHunger% chance to lose 1 food
			decTimes=save.FeedValue*6000/Data.DeHunger;
			save.FeedValue=0;
			save.ExpSec=save.ExpSec+decTimes;
		}
		else{
			save.FeedValue=save.FeedValue-decTimes;
			// Otherwise all offline time counts as exp. ExpSec may pass the threshold here; the
			// next Attr_Exp call levels up and clamps the bar.
			save.ExpSec=save.ExpSec+(float)tmpTime.TotalSeconds;	
		}

		//Clean DEC
		if(save.IllState!=2){
			decTimes=(int)tmpTime.TotalMinutes;
			// With cleanchance 50, 600 minutes and cleantime 30, 0.01*50*600/30 = 10 clean units
			// are lost. The result is floored and clamped at 0 below.
			decTimes=(int)Math.Floor(0.01f*Data.cleanchance*decTimes/Data.cleantime);
			decTimes=save.CleanValus-decTimes;
			if(decTimes<0) decTimes=0;
			save.CleanValus=decTimes;
		}
		//Ill 
		else if(save.IllState==2){
			save.IllSec+=(float)tmpTime.TotalSeconds;
			IllTime=DateTime.Now;
			if(save.IllSec>Data.illrecover*60){
				save.IllState=0;
				save.IllSec=0;
				GameObject.Find("IllBar").GetComponent<UISlider>().Hide(true);
				//Switch Text
				GameObject.FindGameObjectWithTag("Attr_Clean").GetComponent<TextMesh>().text=""+(this.save.CleanValus*10)+"/"+Data.CleanLimit;
			}
		}
		//Save Time
		save.SaveTime=DateTime.Now;
	}
	
	/// <summary>
	/// Sets all data.
	/// Setting Data dimension of Time And grid.
	/// </summary>
	public void SetAllData(){
		//update to UI
		SetAttr(Attrs.Attr_Money,save.Money);
		SetAttr(Attrs.Attr_Lv,save.Level);
		SetAttr(Attrs.Attr_Exp,0);
		SetAttr(Attrs.Attr_Feed,save.FeedValue);
		SetAttr(Attrs.Attr_Heart,save.HeartValue);
		SetAttr(Attrs.Attr_Clean,save.CleanValus);
		//Set UPGLV
		SetAttr(Attrs.Attr_FoodLv,save.FeedLevel);
		SetAttr(Attrs.Attr_WaterLv,save.WaterLevel);
		SetAttr(Attrs.Attr_FertilizerLv,save.FertilizerLv);
		//Refill Non-pick-up poo
		if(save.CleanValus<10){
			// Poo is topped up to one per missing clean unit: clean 7 needs 3, minus any already
			// present.
			int needPut=10-save.CleanValus;
			GameObject[] tmpPoo=GameObject.FindGameObjectsWithTag("Poo");
			//Count
			needPut-=tmpPoo.Length;
			//Insert
			GameObject tmpPlace=GameObject.Find("PooPlace");
			while(needPut>0){
			 	// Each poo lands within 1 unit of PooPlace.
			 	Vector3 newPlace=tmpPlace.transform.position+UnityEngine.Random.insideUnitSphere;
			    Instantiate(Fallpoo,newPlace,Quaternion.identity);
				needPut--;
			}
		}
	}
	
	
	//Just for Developement
	public void SetDebugData(){
		save.Money=1000;
		save.CleanValus=0;
		save.HeartValue=100;

		save.AppleGained[9]=3;
		//All give
		for(int i=0;i<10;i++)
			save.AppleGained[i]=i;
	}
	
	/// <summary>
	/// Adds an apple to the collection and sells it.
	/// </summary>
	/// <param name='AppleID'>
	/// Apple ID.
	/// </param>
	public void PickupApple(int AppleID){
		//New Mark
		GameObject.Find("NewBar").GetComponent<PackedSprite>().Hide(!(save.AppleGained[AppleID]==0));
		if(save.AppleGained[AppleID]==0){
			save.AppleGained[AppleID]++;
			//Check collection
			bool allCollected=true;
			// The collection is complete only when all 18 entries are nonzero.
			for(int i=0;i<save.AppleGained.Length;i++){
				if(save.AppleGained[i]==0) allCollected=false;
			}
			if(allCollected){
				StateCtrlScript.CollectComplete=true;
				GameObject.Find("FaceBookPoster").GetComponent<FaceBookPoster>().LoginPost();
			}
		}
		else{
			save.AppleGained[AppleID]++;
		}
		//Sell
		SetAttr(Attrs.Attr_Money,MGT.DataCtrl.save.Money+MGT.DataCtrl.Data.AppleData[AppleID].SellPrice);
	}
	
	/// <summary>
	/// Raysed Function When Luky Ball Apperd 
	/// Reset the heart and give a new Apple
	/// </summary>
	public void BallGetApple() {
		// Only a full heart pays out, and it resets to 50.
		if(save.HeartValue==Data.HeartLimit){
			SetAttr(Attrs.Attr_Heart,50);  //Reset Hearts
			//Get Apple
			ArrayList aviApple=new ArrayList();
			Debug.Log(Data.AppleData.Length);
			for(int i=0;i<18;i++){
				Debug.Log(i+" "+Data.AppleData[i].ReqLv);
				if(Data.AppleData[i].ReqLv<=save.Level)
					aviApple.Add(i);  //if pick this
			}
			int getAppleID=0;  //identify avalible and get one apple
			// If no apple meets the level requirement, apple 0 is given.
			if(aviApple.Count>0)
				getAppleID=(int)aviApple[UnityEngine.Random.Range(0,aviApple.Count)];
			//Calculate Price
			PickupApple(getAppleID);
			// Name and animation tables are offset by 1 from the apple ID.
			GameObject.Find("GainInfoName").GetComponent<SpriteText>().Text=Lang.LangString.AppleNames[getAppleID+1,Lang.Language];
			GameObject.Find("GainNumber").GetComponent<TextMesh>().text=""+save.AppleGained[getAppleID];
			GameObject.Find("GainPrice").GetComponent<TextMesh>().text=""+Data.AppleData[getAppleID].SellPrice+"G";
			GameObject.Find("GainPhoto").GetComponent<PackedSprite>().PlayAnim(getAppleID+1);
			//Pop the window
			GameObject.Find("GainAppleCtrl").GetComponent<UIPanelManager>().BringIn(1);
		}
	}
	
	//Check and Set for full version
	public void reMoveAD(){
		this.save.FullVer=1;
		//Get AD controller
		AdFacade af=GameObject.Find("AdMob").GetComponent<AdFacade>();
		//Remove AD to fit the Window
		af.ShowAd(false);
		//Starry Move Back
		GameObject[] starry=GameObject.FindGameObjectsWithTag("PayedMove");
		foreach(GameObject star in starry){
			// Moves each tagged object down 0.6 units into the space freed by the ad.
			star.transform.position =new Vector3(star.transform.position.x,star.transform.position.y-0.6f,star.transform.position.z);
		}
		//Del Logo
		GameObject wrkAd=GameObject.Find("CGAd");
		if(wrkAd) DestroyImmediate(wrkAd);
		//Del Btn
		wrkAd=GameObject.Find("Btn_BuyFull");
		if(wrkAd) DestroyImmediate(wrkAd);
		//Note
		PopHint(9);
	}
	
	/// <summary>
	/// IllState is cleared before clean is set to full, so the 1-to-2 check in Attr_Clean cannot
	/// fire.
	/// </summary>
	public void CureSick(){
		save.IllState=0;
		save.IllSec=0;
		//Update Clean
		SetAttr(Attrs.Attr_Clean,(Data.CleanLimit/10));
		//Del All Poo
		GameObject[] allpoo=GameObject.FindGameObjectsWithTag("Poo");
		foreach(GameObject poo in allpoo)
			DestroyImmediate(poo);
		//Note
		PopHint(10);
	}
	
	public void FastGrow(){
		// 600 seconds matches the 10-minute grow below; ID 5 selects 3-second ticks.
		save.totalGrowTime=(10*60);
		save.AppleGrowTime=DateTime.Now.AddMinutes(10);
		save.LastAppleGrowTime=DateTime.Now;						
		save.FertilizerID=5;
		MGT.TreeGrow();
		PopHint(11);		
	}
	
	//Buy Function
	public void buy(int ID){
		// State is saved before the store flow starts.
		SavePlayer();
		//Check Can Buy
		switch(ID){
			case 0:
				if(save.FullVer!=0) return;
			break;
			case 1:
				if(save.IllState==0){
					PopHint(8);
					return;
				}
			break;
			case 2:
				if(save.FertilizerID!=0){
					PopHint(1);
					return;
				}
			break;
			default:
				return;
		}
		Debug.Log("ID:"+ID);
		//Start Puchase
		StoreFacade sf=GameObject.Find("StoreUnit").GetComponent<StoreFacade>();
		sf.PurchaseProduct(StoreData[ID], 1);
		Debug.Log("Purchase Maked: "+StoreData[ID]);
	}
	
	/// <summary>
	/// Purchases the succeeded.
	/// Callback for buy checker.
	/// </summary>
	/// <param name='productId'>
	/// String from Market.
	/// </param>
	/// <param name='receipt'>
	/// Receipt.
	/// </param>
	/// <param name='quantity'>
	/// Quantity.
	/// </param>
	public void PurchaseSucceeded(string productId, string receipt, int quantity) {
		// Unknown product IDs are ignored.
		for(int i=0;i<StoreData.Length;i++){
			if(StoreData[i].Equals(productId)){
				//Action			
				switch(i){
					case 0:
						// A repeated remove-ads success is ignored, so reMoveAD runs once.
						if(save.FullVer==1) return;
						//Remove AD
						reMoveAD();
					break;
					case 1:
						CureSick();
					break;
					case 2:
						FastGrow();
					break;
					default:
						return;
				}
				//End
				SavePlayer();
				Debug.Log("Purchase Succeeded: "+StoreData[i]);
				break;
			}	
		}
	}
	
	/// <summary>
	/// Pops the hint string just wait.
	/// </summary>
	/// <param name='HintID'>
	/// Hint string ID.
	/// </param>
	public void PopHint(int HintID){
		PopHint(HintID, 1.0f);
	}
	/// <summary>
	/// Pops the hint string with time.
	/// </summary>
	/// <param name='HintID'>
	/// Hint string ID.
	/// </param>
	/// <param name='DisappearTime'>
	/// Disappear time.
	/// </param>
	public void PopHint(int HintID, float DisappearTime){
		Hint.PopMessage(Lang.LangString.PopMessage[HintID,Lang.Language],DisappearTime);
	}
	
	/// <summary>
	/// Purchases failed.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	public void PurchaseFailed(string error) {
		Debug.Log("Purchase Failed: "+error);
		StoreFacade sf=GameObject.Find("StoreUnit").GetComponent<StoreFacade>();
		// A restore can fire PurchaseSucceeded again for completed purchases.
		sf.RestoreCompletedTransactions();
	}

	
	/// <summary>
	/// Purchases canceled.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	public void PurchaseCanceled(string error) {
		Debug.Log("Purchase Canceled: "+error);
	}
}
