/*
 * Loads game tuning tables from three binary TextAssets in Unity Resources into public fields.
 * LoadAllData runs the three loaders, each reading its own asset with a BinaryReader and writing
 * its own set of fields, so their order does not change the result. Each table starts with a
 * one-byte count, followed by fixed-width records read field by field.
 */
using System.IO;
using UnityEngine;

public class DataReader
{	
	public string PetName;
	public byte FeedLimit;
	public byte HeartLimit;
	public byte CleanLimit;
	public int FinishGameLv;
	public int initGold;
	public byte DeHunger;
	public int  FeedMoney;
	public byte FeedHeartInc;
	public int PlayMoney;
	public int HitADGainGold;
	public int cleantime;
	public int cleanchance;

	public int illrecover;

	public rPuppyDatamoodType PuppyDatamood;
	
	public byte PetLvCount;
	public rPuppyDataType[] PuppyData;
	public rScore[] ScoreData;
	public rPetFood[] PetFoodLvUpData;
	public rFertilizer[] FertilizerLvUpData;
	public rWaterwheel[] WaterwheelLvUpData;
	public rFertilizerPrice[] FertilizerStoreData;
	public rAppleData[] AppleData;
	
	public DataReader(){	
	}
	
	public void LoadAllData()
	{
		LoadLvUpData();
		LoadFarmData();
		LoadPuppyData();
	}
	
	public void LoadFarmData()
	{	
		// If the asset is absent the method returns and leaves FertilizerStoreData and AppleData
		// as they were, null if never loaded.
		TextAsset assetData = (TextAsset)Resources.Load("garden", typeof(TextAsset));
		if(assetData == null)
		{
			return;
		}
		MemoryStream mem = new MemoryStream(assetData.bytes);
		BinaryReader reader = new BinaryReader(mem);
		
		// The count is one byte, so a table holds at most 255 records, and a count of 0 skips
		// allocation and keeps the previous array. Each store record takes 7 bytes: 1 for ID, 2
		// for Time and 4 for needGold, read little-endian.
		int size = reader.ReadByte();
		
		if(size > 0)
		{
			FertilizerStoreData = new rFertilizerPrice[size];
			for(int i=0;i<FertilizerStoreData.Length;i++)
			{
				FertilizerStoreData[i].ID = reader.ReadByte();
				FertilizerStoreData[i].Time = reader.ReadUInt16();
				FertilizerStoreData[i].needGold = reader.ReadInt32();
			}
		}
		
		// The apple count sits right after the last store record, so the reads above must consume
		// exactly the bytes the file holds for them; a shorter file makes the reader throw
		// EndOfStreamException with earlier fields already set.
		size = reader.ReadByte();
		if(size > 0)
		{
			AppleData = new rAppleData[size];
			for(int i=0;i<AppleData.Length;i++)
			{
				AppleData[i].ID = reader.ReadByte();
				AppleData[i].ReqLv = reader.ReadByte();
				AppleData[i].SellPrice = reader.ReadInt32();
			}
		}
	}
	
	public void LoadLvUpData()
	{
		TextAsset assetData = (TextAsset)Resources.Load("qsale", typeof(TextAsset));
		if(assetData == null)
		{
			return;
		}
		MemoryStream mem = new MemoryStream(assetData.bytes);
		BinaryReader reader = new BinaryReader(mem);
		
		// Pet food records are 5 bytes each (byte level, int gold), so a count of 3 consumes 1 +
		// 3*5 = 16 bytes before the fertilizer count.
		int size = reader.ReadByte();
		if(size > 0)
		{
			PetFoodLvUpData = new rPetFood[size];
			for(int i=0;i<PetFoodLvUpData.Length;i++)
			{
				PetFoodLvUpData[i].Level = reader.ReadByte();
				PetFoodLvUpData[i].GoldtoLevel = reader.ReadInt32();
			}
		}
		
		size = reader.ReadByte();
		if(size > 0)
		{
			FertilizerLvUpData = new rFertilizer[size];
			for(int i=0;i<FertilizerLvUpData.Length;i++)
			{
				FertilizerLvUpData[i].Level = reader.ReadByte();
				FertilizerLvUpData[i].GoldtoLevel = reader.ReadInt32();
				FertilizerLvUpData[i].AppleRate = reader.ReadUInt16();
			}
		}
		
		size = reader.ReadByte();
		if(size > 0)
		{
			WaterwheelLvUpData = new rWaterwheel[size];
			for(int i=0;i<WaterwheelLvUpData.Length;i++)
			{
				WaterwheelLvUpData[i].Level = reader.ReadByte();
				WaterwheelLvUpData[i].GoldtoLevel = reader.ReadInt32();
				WaterwheelLvUpData[i].GrowSecends = reader.ReadUInt16();
			}
		}
	}

	public void LoadPuppyData()
	{
		TextAsset assetData = (TextAsset)Resources.Load("puppy", typeof(TextAsset));
		if(assetData == null)
		{
			return;
		}
		MemoryStream mem = new MemoryStream(assetData.bytes);
		BinaryReader reader = new BinaryReader(mem);
		
		// Scalar settings come first in fixed order and width; FinishGameLv is stored as one byte,
		// so it ranges 0 to 255 despite its int field.
		FeedLimit = reader.ReadByte();
		HeartLimit = reader.ReadByte();
		CleanLimit = reader.ReadByte();
		FinishGameLv = reader.ReadByte();
		initGold = reader.ReadInt32();
		DeHunger = reader.ReadByte();
		FeedMoney = reader.ReadInt32();
		FeedHeartInc = reader.ReadByte();
		PlayMoney = reader.ReadInt32();
		HitADGainGold = reader.ReadInt32();
		PuppyDatamood.Max_Mood_Entertainment = reader.ReadByte();
		PuppyDatamood.Min_Mood_Entertainment = reader.ReadByte();
		PuppyDatamood.Mood_AutoUPChance = reader.ReadByte();
		PuppyDatamood.Mood_AutoDownChance = reader.ReadByte();
		PuppyDatamood.Mood_AutoValue = reader.ReadByte();
		PuppyDatamood.Max_Mood_AutoUPValue = reader.ReadByte();
		cleantime = reader.ReadInt32();
		cleanchance = reader.ReadInt32();
		illrecover = reader.ReadInt32();
		// PetLvCount both sizes PuppyData and bounds the loop; each record is 5 bytes.
		PetLvCount = reader.ReadByte();
		
		if(PetLvCount > 0)
		{
			PuppyData = new rPuppyDataType[PetLvCount];
			for(int i=0;i<PetLvCount;i++)
			{
				PuppyData[i].Lv = reader.ReadByte();
				PuppyData[i].NeedfoodLV = reader.ReadByte();
				PuppyData[i].GrowTime = reader.ReadUInt16();
				PuppyData[i].Scale = reader.ReadByte();		
			}
		}
		
	}
}
