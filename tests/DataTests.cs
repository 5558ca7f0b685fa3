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
}
