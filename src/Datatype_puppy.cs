/*
 * Holds pet tuning values read from a binary stream. LoadPuppyData reads the name, five limit
 * bytes, three money values, six mood bytes and then a count-prefixed list of per-level entries,
 * so the stream must follow exactly this field order.
 */
using UnityEngine;
using System.IO;



public class Datatype_puppy : MonoBehaviour {

	public string PetName;
	public byte FeedLimit = 0;
	public byte HeartLimit = 0;
	public byte CleanLimit = 0;
	public byte FinishGameLv = 0;
	public byte DeHunger = 0;
	public ushort FeedMoney = 0;
	public ushort PlayMoney = 0;
	public ushort HitADGainGold = 0;
	public rPuppyDatamoodType PuppyDatamood;
	public byte PetLvCount = 0;
	public rPuppyDataType[] PuppyData;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void LoadPuppyData(MemoryStream ms)
	{
		BinaryReader reader = new BinaryReader(ms);
		// ReadString expects a 7-bit-encoded length prefix, and BinaryReader reads each UInt16
		// little-endian.
		PetName = reader.ReadString();
		FeedLimit = reader.ReadByte();
		HeartLimit = reader.ReadByte();
		CleanLimit = reader.ReadByte();
		FinishGameLv = reader.ReadByte();
		DeHunger = reader.ReadByte();
		FeedMoney = reader.ReadUInt16();
		PlayMoney = reader.ReadUInt16();
		HitADGainGold = reader.ReadUInt16();
		
		PuppyDatamood.Max_Mood_Entertainment = reader.ReadByte();
		PuppyDatamood.Min_Mood_Entertainment = reader.ReadByte();
		PuppyDatamood.Mood_AutoUPChance = reader.ReadByte();
		PuppyDatamood.Mood_AutoDownChance = reader.ReadByte();
		PuppyDatamood.Mood_AutoValue = reader.ReadByte();
		PuppyDatamood.Max_Mood_AutoUPValue = reader.ReadByte();
		
		PetLvCount = reader.ReadByte();
		// With a count of 0 the array is not recreated and keeps its previous value. With a count
		// of N, N entries of 5 bytes each follow (byte, byte, UInt16, byte).
		if (PetLvCount > 0)
			PuppyData = new rPuppyDataType[PetLvCount];
		for (int i=0;i<PetLvCount;i++){
			PuppyData[i].Lv = reader.ReadByte();
			PuppyData[i].NeedfoodLV = reader.ReadByte();
			PuppyData[i].GrowTime = reader.ReadUInt16();
			PuppyData[i].Scale = reader.ReadByte();
		}
		Debug.Log("PuppyLoaded");
	}
}
