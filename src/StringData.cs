/*
 * Holds the game's display text as 2D string tables, each row read by a fixed index plus a
 * language column. Chinese text comes before English in every table. TitleContral reads PopMessage
 * with column 0 for Chinese and 1 otherwise. Because rows are found by position, inserting or
 * removing a row shifts every later index.
 */
using UnityEngine;

public class StringData
{
    /// <summary>
    /// Three columns: an optional lookup key, the Chinese text and the English text. Rows with a
    /// key such as SP1_F1_T1 can be found by name, while rows with an empty key can be reached only
    /// by position; rows 1 to 5 hold the manual, title, value, collected and exit labels. Some rows
    /// leave one language empty: the T2 and T3 rows have only English, and the Chinese and English
    /// help texts sit in separate rows under HelpInfo and HelpInfo_En. Line breaks inside strings
    /// are written as \n. The fertilizer prompt uses %x for a gold amount and %y for a fertilizer
    /// name, so code must replace these placeholders before display.
    /// </summary>
    public string[,] SystemWords = new string[,]{
			{string.Empty,              string.Empty,			    string.Empty},
			{string.Empty,              "操作說明",                 "Manual"},
			{string.Empty,              "QQ喵",                     "QQ Kitty"},
			{string.Empty,              "價格",                     "Value"},
			{string.Empty,              "採收數量",                 "Collected"},
            {string.Empty,              "離開",                     "Exit"},

			{"SP1_F1_T1",               "寵物飼料",                 "Kitty food"},
			{"SP1_F2_T1",               "灌溉設施",                 "Waterwheel"},
			{"SP1_F3_T1",               "果園肥料",                 "Fertilizer"},
            {"SP1_F4_T1",               "其它",                   "Others"},
	
			{"SP2_F2_T1",               "需求條件",                 "Requirement"},
			{"SP3_F2_T1",               "需求條件",                 "Requirement"},
			{"SP4_F2_T1",               "需求條件",                 "Requirement"},

            {"SP5_F1_T1",               "移除廣告",                 "Remove Ad"},
            {"SP5_F1_T2",               string.Empty,               "Remove Ad"},
            {"SP5_F1_T3",               string.Empty,               "full version"},
            {"SP5_F2_T1",               "立即治療生病",             "Cure disease\nimmediately"},
            {"SP5_F2_T2",               string.Empty,               "Cure disease"},
            {"SP5_F2_T3",               string.Empty,               "immediately"},
            {"SP5_F3_T1",               "快速生長劑10min",          "Fast growing\nmedicine for 10min"},
            {"SP5_F3_T2",               string.Empty,               "Fast growing"},
            {"SP5_F3_T3",               string.Empty,               "medicine for 1hr"},
            {"SP5_F4_T1",               "其它",                     "Others"},

			{"IP_F1_T1",                "價錢",                     "Price"},
			{"IP_F2_T1",                "採收數量",                 "Total"},

            {"PP_F1_T1",                "價錢",                     "Price"},
            {"PP_F2_T1",                "採收數量",                 "Total"},

            {string.Empty,              "花費0.99美金，開放寵物升級，以及完整的收集冊內容",          "Pay $0.99 to open LV limit and full collected content."},
            {string.Empty,              "花費0.99美金，讓你的寵物立即恢復健康",                      "Pay $0.99 to cure your kitty immediately."},
            {string.Empty,              "花費0.99美金，讓果實快速成熟，時效1hr",                     "Pay $0.99 to make fruits grow faster for 1hr.  "},
			{string.Empty,              "點擊寵物蛋，孵化你的寵物",                                  "Tap the egg to get your kitty"},
			{string.Empty,              "放置飼料在寵物面前",                                        "Put the food in frot of the kitty"},
			{string.Empty,              "前往果園，開始賺點錢吧",                                    "Go to garden to earn some money"},
			{string.Empty,              "選擇一種肥料，開始讓果實成長吧",                            "Choose one fertilizer to grow fruits"},
            {string.Empty,              "果實成熟後，只要對著果實滑動手指，便可採收了",              "When the fruit is ripe, slide your finger on it to harvest the fruit"},
            {string.Empty,              "花費%x G使用這包%y的肥料",                                  "Pay %x G to use %y plant food"},

			{"HelpInfo",                       
             "1.你的寵物需要吃符合牠目\n前等級的飼料才能繼續成長。\n \n2.新品種的水果只能從寵物\n給的禮物中獲得，之後才能\n在果園種植出來。\n \n3.寵物生病時會停止成長，\n你必須先清理環境，等牠休\n息4小時後便會自動恢復健康。\n \n4.灌溉設備:加快果園生長。\n \n5.果園肥料:稀有水果機率。",
                                                string.Empty},
			{"HelpInfo_En",              
             string.Empty,			    "1.To let your kitty grow up, \nthe food needs to fit its level.\n \n2.Apple of new varieties can \nonly get from kitty's present.\n \n3.The kitty will stop growing \nwhen it's sick. You should clean \neverything, than it will recover \nafter a 4-hour break.\n \n4.Waterwheel: accelerate \nthe growth of orchard.\n \n5.Fertilizer: increase the \nprobability of rare fruits."},

            {string.Empty,              "恭喜你!!在Q Kitty Garden中，達成收集滿所有蘋果的成就了喔!",                 "Congratulations!! You got the achievement of collecting all apples in Q Kitty Garden!"},
			
		};

    /// <summary>
    /// Row 0 is blank, and rows 1 to 18 hold apple names, Chinese in column 0 and English in column
    /// 1.
    /// </summary>
    public string[,] AppleNames = new string[,]{
			{string.Empty,              string.Empty},
			{"小蘋果",                  "Tiny"},
			{"瘦蘋果",                  "Skinny"},
			{"胖蘋果",                  "Fat ball"},
			{"壯蘋果",                  "Strong"},
			{"青蘋果",                  "Green man"},
			{"呆呆蘋果",                "Wonder"},
			{"憤怒蘋果",                "Angry"},
			{"悲傷蘋果",                "Sad"},
			{"紫毒蘋果",                "Poison"},
			{"貓咪蘋果",                "Kitty"},
			{"蝙蝠蘋果",                "Bat"},
			{"野蠻人蘋果",              "Barbarian"},
			{"公主蘋果",                "Princess"},
			{"騎士蘋果",                "Knight"},
			{"國王蘋果",                "King"},
			{"皇后蘋果",                "Queen"},
			{"惡魔蘋果",                "Evil"},
			{"天使蘋果",                "Angel"},	
		};

    /// <summary>
    /// Each row pairs a Chinese label prefix with its English counterpart, both ending in a space;
    /// row 0 is the pet level prefix.
    /// </summary>
    public string[,] ReplaceWord = new string[,]{{"寵物 Lv ", "Kitty Lv "},
			{"寵物飼料 ","Kitty Food "},
			{"灌溉設施 ", "Waterwheel "},
			{"果園肥料 ", "Fertilizer "},};

    /// <summary>
    /// Each row is a fixed message number, with Chinese in column 0 and English in column 1. Row 0
    /// is the not-enough-gold message, row 1 refuses a fertilizer change, and TitleContral reads
    /// row 6, the touch-to-start prompt.
    /// </summary>
    public string[,] PopMessage = new string[,]{{"金錢不足，無法使用此功能", "Not Enough Gold"},
			{"果樹生長中，不可更換肥料", "Can't change Fertilizer."},
			{"目前沒有垃圾，不需要清掃", "Don't need to clear now."},
			{"寵物需要對應等級的飼料才能成長", "Kitty needs the right level food."},
			{"提高稀有蘋果出現機率", "Higher rate for rare fruit."},
			{"加快蘋果生長速度", "Let fruit grow faster."},
			{"觸碰畫面開始遊戲","Touch to start"},
			{"再點一次返回鍵，離開遊戲", "Click again to exit."},
			{"目前你的寵物不需要治療","Don't need treatment now."},
            {"確認移除廣告成功","Ad has been removed."},
            {"確認治療寵物成功","Your kitty has been cured."},
            {"開始使用快速生長劑","Using fast growing medicine."},};

}
