/*
 * Checks the table loader against the shipped data files. It also checks Datatype_puppy's binary
 * reader against a stream written by hand in the layout it reads.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void LoadAllDataReadsTheShippedTables()
    {
        DataReader data = new DataReader();
        data.LoadAllData();
        Assert.Equal(4, data.FertilizerStoreData.Length);
        Assert.Equal(4, data.FertilizerStoreData[3].ID);
        Assert.Equal(18, data.AppleData.Length);
        Assert.Equal(10, data.AppleData[17].ReqLv);
        Assert.Equal(10, data.PetFoodLvUpData.Length);
        Assert.Equal(10, data.FertilizerLvUpData.Length);
        Assert.Equal(10, data.WaterwheelLvUpData.Length);
        Assert.True(data.WaterwheelLvUpData[9].GrowSecends > 0);
        Assert.Equal(10, data.PetLvCount);
        Assert.Equal(100, data.CleanLimit);
        Assert.Equal(240, data.illrecover);
        Assert.Equal(500, data.initGold);
    }

    [Fact]
    public void DatatypePuppyReadsItsOwnStream()
    {
        // BinaryWriter prefixes the name with its length and writes each ushort as two
        // little-endian bytes. HeartLimit is the second of the five bytes and HitADGainGold the
        // third ushort. Max_Mood_AutoUPValue is the sixth byte of the nine-byte block, and
        // PuppyData[1].GrowTime the last ushort.
        MemoryStream stream = new MemoryStream();
        BinaryWriter w = new BinaryWriter(stream);
        w.Write("Kitty");
        w.Write(new byte[] { 100, 90, 80, 10, 20 });
        w.Write((ushort)10);
        w.Write((ushort)5);
        w.Write((ushort)7);
        w.Write(new byte[] { 10, 5, 30, 30, 1, 60, 2, 1, 1 });
        w.Write((ushort)2);
        w.Write((byte)100);
        w.Write(new byte[] { 2, 2 });
        w.Write((ushort)3);
        w.Write((byte)100);
        stream.Position = 0;
        Engine.Out = new StringWriter();
        Datatype_puppy puppy = new GameObject("puppy").AddComponent<Datatype_puppy>();
        puppy.LoadPuppyData(stream);
        Assert.Equal("Kitty", puppy.PetName);
        Assert.Equal(90, puppy.HeartLimit);
        Assert.Equal(7, puppy.HitADGainGold);
        Assert.Equal(60, puppy.PuppyDatamood.Max_Mood_AutoUPValue);
        Assert.Equal(3, puppy.PuppyData[1].GrowTime);
    }
}
