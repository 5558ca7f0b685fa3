/*
 * Shared game enums and plain data structs. Attrs names the values passed to DataCtrl.SetAttr,
 * TGameInput the modes passed to InputCtrl.SetContral, and tScaleState the states ScaleContral
 * steps through. The level-up structs hold per-level prices read by the shop handlers.
 */
using UnityEngine;

public enum rGameState
{
    GS_Init,
    GS_Menu,
    GS_Start,
}

public enum TGameInput
{
    GI_None,
    GI_InterAct,
    GI_CameraChange,
    GI_BallThrow,
    GI_MiniGameTree,
    GI_CleanPoo,
    GI_Feed,
    GI_State,
};

/// <summary>
/// Keys for DataCtrl.SetAttr; for example, the shop handlers write Attr_Money, Attr_FoodLv,
/// Attr_FertilizerLv and Attr_WaterLv, and the tree input writes Attr_AppleGrow every second.
/// </summary>
public enum Attrs
{
    Attr_Money,
    Attr_Lv,
    Attr_Exp,
    Attr_Feed,
    Attr_Heart,
    Attr_Clean,
    Attr_AppleGrow,
    Attr_FoodLv,
    Attr_FertilizerLv,
    Attr_WaterLv,
    Attr_Ill,
}
public struct rPuppyDataType
{
    public byte Lv;
    public byte NeedfoodLV ;
    public ushort GrowTime;
    public byte Scale;
};
public enum tFruitKind
{
    Apple,
    Apple2
}
/// <summary>
/// SS_None means idle or nothing queued, SS_FormTo a one-way scale that ends at its target, and
/// SS_Loop a back-and-forth scale with no end state.
/// </summary>
public enum tScaleState
{
    SS_None,
    SS_FormTo,
    SS_Loop
}

public enum TBallState
{
    Ball_OnHand,
    Ball_Out,
    Ball_PickUp,
    Ball_Waiting
}

public enum TCatMotion
{
    CAT_Roaming,
    CAT_Idle,
    CAT_Tracking,
    CAT_Sleep,
    CAT_Dizzy,
    CAT_Lay,
    CAT_Feeding,
    CAT_Eating,
    CAT_Gift,
    CAT_Fatching,
    CAT_Retrieve,
    CAT_Handover,
    CAT_Poo
}

public struct rScore
{
   public byte ScoreNO,Pra1,Pra2,isAddPoint;
   public int Point;
}

/// <summary>
/// The shop reads GoldtoLevel at the index of the current level as the price of the next level.
/// </summary>
public struct rPetFood
{
   public byte Level;
   public int GoldtoLevel;
}

public struct rWaterwheel
{
  public byte Level;
  public int GoldtoLevel;
  public ushort GrowSecends;
}

public struct rFertilizer
{
  public byte Level;
  public int GoldtoLevel;
  public ushort AppleRate;
}

public struct rFertilizerPrice
{
  public byte ID;
  public ushort Time;
  public int needGold;
}

public struct rAppleData
{
  public byte ID;
  public byte ReqLv;
  public int SellPrice ;
}

public struct rPuppyDatamoodType
{
    public byte Max_Mood_Entertainment;
    public byte Min_Mood_Entertainment;
    public byte Mood_AutoUPChance ;
    public byte Mood_AutoDownChance;
    public byte Mood_AutoValue;
    public byte Max_Mood_AutoUPValue;
};
