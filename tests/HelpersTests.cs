using System;
using System.Collections;
using System.IO;
using System.Linq;
using BIO2;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own helpers as their callers use them: the number encodings, the two clocks, the
/// lenient getters, the BIO2 writer, the word filter, the language files; the monthly pack's end
/// date.
/// </summary>
[Collection("Game")]
public class HelpersTests : IDisposable
{
	readonly string prefs = Directory.CreateTempSubdirectory("helpers-").FullName;

	public HelpersTests()
	{
		StandIn.reset();
		StandIn.persistentDataPath = prefs;
	}

	public void Dispose()
	{
		Utl.adjustTime(DateTime.Now.Ticks / 10000);
		GlVar.FAEventCfg = new Hashtable();
		Directory.Delete(prefs, true);
	}

	// Spell counts are added to as NetDataTrans and the reward panels do, starting from no entry;
	// the bytes are saved with the island, so they are fixed for good.
	[Theory]
	[InlineData(0, "08")]
	[InlineData(-1, "0C")]
	[InlineData(32, "2C")]
	[InlineData(-128, "0980")]
	[InlineData(128, "0A0080")]
	[InlineData(-32768, "0A8000")]
	[InlineData(32768, "0B00008000")]
	[InlineData(int.MinValue, "0B80000000")]
	public void SkillCountsKeepTheirSavedBytes(int num, string hex)
	{
		Hashtable skills = new Hashtable();
		skills[3000] = Utl.int2Bio(Utl.bio2Int(MapEx.getBytes(skills, 3000)) + num);
		Assert.Equal(Convert.FromHexString(hex), skills[3000]);
		Assert.Equal(num, Utl.bio2Int(MapEx.getBytes(skills, 3000)));
	}

	// Config rows keep their numbers encoded; a fractional price survives and an unset one reads 0.
	[Fact]
	public void ShopPricesKeepTheirFraction()
	{
		DBShopRes pack = new DBShopRes { ID = 70000, CostResValue = 0.99 };
		Assert.Equal(70000, pack.ID);
		Assert.Equal(0.99, pack.CostResValue);
		Assert.Equal(0, new DBShopRes().CostResValue);
		Assert.Equal(0, new DBShopRes().BuyResValue);
	}

	// The player's live numbers are scrambled in memory; ToMap and parse see the plain values, and
	// a field no setter touched reads 0.
	[Fact]
	public void UserNumbersSurviveToMapAndParse()
	{
		DBUser user = DBUser.instance(5, 2);
		user.crystal = 5000000000L;
		user.lev = 37;
		user.maxAttMailId = int.MaxValue;
		user.protectTime = -1L;
		DBUser back = DBUser.parse(user.ToMap());
		Assert.Equal(5000000000L, back.crystal);
		Assert.Equal(37, back.lev);
		Assert.Equal(int.MaxValue, back.maxAttMailId);
		Assert.Equal(-1L, back.protectTime);
		Assert.Equal(2, back.dockId);
		Assert.Equal(0L, back.monthGemEndTime);
		Assert.Equal(0, back.type);
	}

	// The login reply sets the server's clock (Utl.adjustTime); the login stamps the day with
	// Utl.nowMS, and the daily counters clear when the server's day turns. DateEx keeps the local
	// file-time clock that SShip and the traps compare with DateTime.Now.ToFileTime() / 10000.
	[Fact]
	public void ServerClockTurnsTheDay()
	{
		Utl.adjustTime(new DateTime(2030, 3, 15, 23, 0, 0).Ticks / 10000);
		Assert.InRange(Utl.now(), new DateTime(2030, 3, 15, 23, 0, 0), new DateTime(2030, 3, 15, 23, 0, 5));
		Assert.InRange(Utl.now().Ticks / 10000 - Utl.nowMS(), -1000, 0);
		DBPrefsTask.setLoginDate(Utl.nowMS().ToString());
		DBPrefsTask.addRobShipTimes(3);
		Utl.adjustTime(new DateTime(2030, 3, 15, 23, 59, 0).Ticks / 10000);
		DBPrefsTask.setLoginDate(Utl.nowMS().ToString());
		Assert.Equal(3, DBPrefsTask.getRobShipTimes());
		Utl.adjustTime(new DateTime(2030, 3, 16, 0, 1, 0).Ticks / 10000);
		DBPrefsTask.setLoginDate(Utl.nowMS().ToString());
		Assert.Equal(0, DBPrefsTask.getRobShipTimes());

		Assert.InRange(DateEx.nowMS() - DateTime.Now.ToFileTime() / 10000, -1000, 0);
		Assert.InRange(DateEx.afterSec(60) - DateTime.Now.AddSeconds(60).ToFileTime() / 10000, -1000, 0);
	}

	// The event table comes from JSON (numbers are doubles, flags may be text) or is null when the
	// download was not JSON; a pet's cost reads it without throwing.
	[Theory]
	[InlineData("{\"isActive\":true,\"petCostReduce\":20}", 120)]
	[InlineData("{\"isActive\":\"true\",\"petCostReduce\":\"20\"}", 120)]
	[InlineData("{\"isActive\":1,\"petCostReduce\":20}", 120)]
	[InlineData("{\"isActive\":false,\"petCostReduce\":20}", 150)]
	[InlineData("{\"isActive\":true,\"petCostReduce\":\"none\"}", 150)]
	[InlineData("{\"isActive\":true}", 150)]
	[InlineData("{}", 150)]
	[InlineData("not json", 150)]
	public void EventTableIsReadLeniently(string json, int cost)
	{
		GlVar.FAEventCfg = (Hashtable)JSON.JsonDecode(json);
		Assert.Equal(cost, new DBWarUnit { BuildCost = 150 }.BuildCost);
	}

	// The PvE result reads the npc tables whatever number type they hold (loot is kept as long)
	// and a missing entry as 0.
	[Fact]
	public void NpcTablesAreReadLeniently()
	{
		DBUser user = DBUser.instance(1, 1);
		user.npcsStars[3] = 2;
		user.npcsGoldRes[3] = 500L;
		NNPCBeFighted sent = (NNPCBeFighted)NetDataTrans.getNpcs(user).lists[0];
		Assert.Equal((3, 2, 500, 0), (sent.ncid, sent.star, sent.gold, sent.oil));
	}

	// A mail list from the wire: a message's parse takes numbers of any width and gives defaults
	// for the fields a reply leaves out.
	[Fact]
	public void MessagesParseFromTheWire()
	{
		NMail full = new NMail { mid = 7, type = 2, isRead = true, createTime = 638000000000000L, title = "Hi", fromPName = "Ann" };
		Hashtable reply = new NMails { lists = new ArrayList { full } }.toMap();
		((ArrayList)reply[102982549]).Add(new Hashtable { { 108104, (short)8 }, { 1369213417, 5 } });
		MemoryStream wire = new MemoryStream();
		B2OutputStream.writeObject(wire, reply);
		ArrayList mails = NMails.parse((Hashtable)B2InputStream.readObject(new MemoryStream(wire.ToArray()))).lists;
		NMail a = (NMail)mails[0], b = (NMail)mails[1];
		Assert.Equal((7, 2, true, 638000000000000L, "Hi", "", "Ann"), (a.mid, a.type, a.isRead, a.createTime, a.title, a.content, a.fromPName));
		Assert.Equal((8, 0, false, 5L, "", ""), (b.mid, b.type, b.isRead, b.createTime, b.title, b.fromPName));
	}

	public static TheoryData<object> Values = new TheoryData<object>
	{
		null, true, false, (byte)0, (byte)200, (short)0, (short)200, (short)-200,
		0, -1, 32, 33, -129, 40000, int.MinValue,
		0L, 255L, 65535L, 65536L, 2147483648L, -5L, 638000000000000L, long.MinValue,
		0.0, 1.5, double.NaN, 0.25f,
		"", "é", new string('x', 26), new string('x', 27),
		new byte[0], new byte[] { 1, 2, 3 },
		new int[0], new[] { 1, -1, 70000 }, new int[17],
		new ArrayList(), new ArrayList { 1, "a", null }, new ArrayList(new object[25]),
		new Hashtable(), new Hashtable { { -1, "onHeart" }, { 0, new byte[] { 8 } }, { "x", new Hashtable { { 1, 2.5 } } } },
		new Hashtable(Enumerable.Range(0, 16).ToDictionary(i => (object)i, i => (object)(long)i)),
	};

	// What the writer writes, the reader reads back with the same type: a float as a double, a
	// map as a NewMap and a list as a NewList.
	[Theory]
	[MemberData(nameof(Values))]
	public void Bio2WriteThenRead(object value)
	{
		MemoryStream s = new MemoryStream();
		B2OutputStream.writeObject(s, value);
		same(value, B2InputStream.readObject(new MemoryStream(s.ToArray())));
	}

	static void same(object written, object read)
	{
		if (written is IDictionary map)
		{
			Assert.Equal(map.Count, Assert.IsType<NewMap>(read).Count);
			foreach (DictionaryEntry e in map)
				same(e.Value, ((NewMap)read)[e.Key]);
		}
		else if (written is ArrayList list)
		{
			Assert.Equal(list.Count, Assert.IsType<NewList>(read).Count);
			for (int i = 0; i < list.Count; i++)
				same(list[i], ((NewList)read)[i]);
		}
		else
		{
			object expected = written is float ? (double)(float)written : written;
			Assert.Equal(expected, read);
			Assert.Equal(expected?.GetType(), read?.GetType());
		}
	}

	// Chat and mail text is masked word by word, in any case; a name is checked with its spaces
	// taken out, as NPanelSetName does.
	[Theory]
	[InlineData("you BadWord!", "you *******!")]
	[InlineData("违禁词ok", "***ok")]
	[InlineData("fair winds", "fair winds")]
	public void ChatTextIsFiltered(string text, string sent)
	{
		Assert.Equal(sent, Trie.getInstanse().filter(text));
	}

	[Theory]
	[InlineData("bad word", true)]
	[InlineData("Forbidden Word 7", true)]
	[InlineData("Captain", false)]
	public void NameIsChecked(string name, bool unlawful)
	{
		Assert.Equal(unlawful, Trie.getInstanse().isUnlawful(name.Replace(" ", string.Empty)));
	}

	// The settings panel's language buttons switch the text; a key without an entry, or text that
	// is already localized, comes back as it is.
	[Fact]
	public void LanguageButtonsSwitchTheText()
	{
		GameObject panel = StandIn.placeholder("PanelSetting", typeof(NPanelSetting));
		panel.SendMessage("OnClickChinese");
		Assert.Equal("战斗胜利", Utl.getLocString("FightWin"));
		panel.SendMessage("OnClickEnglish");
		Assert.Equal("Victory", Utl.getLocString("FightWin"));
		Assert.Equal("English", PlayerPrefs.GetString("Language", ""));
		Assert.Equal("NoSuchKey", Utl.getLocString("NoSuchKey"));
		Assert.Equal("Victory", Utl.getLocString(Utl.getLocString("FightWin")));
		Assert.Equal(string.Empty, Utl.getLocString(null));
	}

	// A monthly pack held (its end, sent as ms since 1970, after the server's today) shows its end
	// date; one that ends today shows the price again.
	[Theory]
	[InlineData(2030, 3, 25, "2030-03-25")]
	[InlineData(2030, 3, 15, null)]
	public void MonthlyPackShowsItsEndDate(int year, int month, int day, string shown)
	{
		Utl.adjustTime(new DateTime(2030, 3, 15, 12, 0, 0).Ticks / 10000);
		GlVar.userInfor = DBUser.instance(1, 1);
		GlVar.userInfor.monthGemEndTime = (long)(new DateTime(year, month, day, 8, 0, 0) - new DateTime(1970, 1, 1)).TotalMilliseconds;
		NCellResGoods cell = StandIn.placeholder("cellResGoods", typeof(NCellResGoods)).GetComponent<NCellResGoods>();
		cell.init(new DBShopRes { Monthly = true, NameKey = "Gem", CostResValue = 30, CostResType = "usd" }, null);
		string held = Utl.getLocString("HaveMonthGem") + "\n" + Utl.getLocString("EndTime") + shown;
		Assert.Equal(shown == null ? string.Empty : held, cell.LabelMonthGoods.text);
		Assert.Equal(shown == null, cell.content.activeSelf);
	}
}
