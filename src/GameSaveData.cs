/*
 * Holds a player's saved state, including money, level, pet stats, upgrade levels, apple counts
 * and timestamps, as public fields; the Serializable attribute marks it for serializers that honor
 * it.
 */
using UnityEngine;
using System;

[Serializable]
public class GameSaveData {

	public int Money;
	public int Level;
	public int FeedValue;
	public int HeartValue;
	public int CleanValus;
	
	public int IllState;
	public float IllSec;
	
	public float ExpSec;
	
	public int FertilizerLv;
	public int FeedLevel;
	public int WaterLevel;
	
	
	public DateTime AppleGrowTime;
	public DateTime LastAppleGrowTime;
	public int totalGrowTime;
	public int FertilizerID;
	public int[] AppleGained;
	public int[] AppleOntree;
	
	public DateTime SaveTime;
	public int FullVer;
	
}
