/*
 * Runs the orchard: addGrow spends gold on a fertilizer, records its grow period in the shared
 * save and spawns a fruit through TreeGrow, which places a randomly chosen apple kind at a random
 * spot on the panel. Both methods read DataCtrl, which Start looks up by name, so Start must run
 * first.
 */
using UnityEngine;
using System.Collections;
using System;

public class MiniGameTree : MonoBehaviour {
	
	public GameObject Prefab_Apple;
	public GameObject UIPan;
	public DataContraler DataCtrl;
	public float Right=2f;
	public float Left=-2f;
	public float Top=2f;
	public float Botton=-1f;
	
	public int cMax_Fruit_Number = 20;
	public int cFruit_GrowTime_Sec = 1;
	
	public ArrayList Fruits = new ArrayList();
	
	// Use this for initialization
	void Start () {
		DataCtrl = GameObject.Find ("DataContraler").GetComponent<DataContraler>();
		GameObject.Find("AppleLight").GetComponent<ScaleContral>().SetNextScale(tScaleState.SS_Loop,0.98f,1.2f,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void addGrow(int growid)
	{
		// A grow period still in the future refuses the change with hint 1, and too little money
		// refuses it with hint 0.
		if(DataCtrl.save.AppleGrowTime>DateTime.Now)
		{
			DataCtrl.PopHint(1);
			return;
		}
		// growid is 1-based: store data is read at growid-1, while the buttons are named
		// Btn_Fertilizer_1 to 4.
		int needGold = DataCtrl.Data.FertilizerStoreData[growid-1].needGold;
		if (DataCtrl.save.Money<needGold)
		{ 
			DataCtrl.PopHint(0);
			return;
		}
			
		
		// The store time is in minutes and totalGrowTime is in seconds; for example, 10 minutes
		// gives 600.
		DataCtrl.save.totalGrowTime = DataCtrl.Data.FertilizerStoreData[growid-1].Time * 60;
		DataCtrl.save.AppleGrowTime= DateTime.Now.AddMinutes(DataCtrl.Data.FertilizerStoreData[growid-1].Time);
		DataCtrl.save.LastAppleGrowTime = DateTime.Now;
		DataCtrl.save.FertilizerID = growid;
		DataCtrl.SetAttr(Attrs.Attr_Money,DataCtrl.save.Money-needGold);
		DataCtrl.SetAttr(Attrs.Attr_AppleGrow,0);
		TreeGrow();
		// All four buttons are re-enabled first, so only the fertilizer just bought stays
		// disabled.
		for (int i=1;i<=4;i++){
		    GameObject.Find("Btn_Fertilizer_" + i).GetComponent<UIButton>().controlIsEnabled=true;
		}
		GameObject.Find("Btn_Fertilizer_" + growid).GetComponent<UIButton>().controlIsEnabled=false;
	}
	public void TreeGrow()
	{
		// At cMax_Fruit_Number fruits, no new fruit is spawned.
		if (Fruits.Count>=cMax_Fruit_Number){
			return;
		}
		GameObject Fruit = Instantiate(Prefab_Apple) as GameObject;
		FruitStruct FS=Fruit.GetComponent<FruitStruct>();
		int Kind = 0;
		// Above fertilizer level 1, a roll greater than that level's AppleRate picks a random kind
		// from those already gained (indices 1 to 17). Otherwise, or when none have been gained,
		// kind 0 is used.
		if (DataCtrl.save.FertilizerLv >1 && UnityEngine.Random.Range(0,100)>DataCtrl.Data.FertilizerLvUpData[DataCtrl.save.FertilizerLv-1].AppleRate)
		{
			// choice not first grow
			ArrayList GainedKinds = new ArrayList();
			for(int i=1;i<18;i++)
			{
				if(DataCtrl.save.AppleGained[i]>0)
					GainedKinds.Add(i);
			}	
			if (GainedKinds.Count > 0)
				Kind = (int)GainedKinds[UnityEngine.Random.Range(0,GainedKinds.Count)];
		}
		FS.Init(Kind);
		Fruit.name = "Fruit" + Fruits.Count.ToString();

		Vector3 Pos = Vector3.zero;
		Pos.x = UnityEngine.Random.Range(Left,Right);
		Pos.y = UnityEngine.Random.Range(Botton,Top);
		Pos.z = -2.5f;
        Fruit.transform.parent = UIPan.transform;
		Fruit.transform.localPosition=Pos;
		Fruit.transform.localScale=Vector3.one;
		ScaleContral scon = Fruit.GetComponent<ScaleContral>();
		scon.ScaleFormTo(0.0f,1.0f,4f);
		scon.SetNextScale(tScaleState.SS_Loop,0.98f,1.02f,1.0f);
		
		Fruits.Add(Fruit);
	}
	
}
