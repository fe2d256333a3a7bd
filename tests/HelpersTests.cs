using System;
using System.Collections;
using System.IO;
using BIO2;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own helpers as their callers use them: the number encodings, the server's clock,
/// the lenient getters, the word filter, the language files; the monthly pack's end date.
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
	[Fact]
	public void skillCountsKeepTheirSavedBytes()
	{
		Hashtable skills = new Hashtable();
		skills[DBGIDS.AirRaidMagic] = Utl.int2Bio(Utl.bio2Int(MapEx.getBytes(skills, DBGIDS.AirRaidMagic)) + 32);
		Assert.Equal(Convert.FromHexString("2C"), skills[DBGIDS.AirRaidMagic]);
		Assert.Equal(32, Utl.bio2Int(MapEx.getBytes(skills, DBGIDS.AirRaidMagic)));
	}

	// The player's live numbers are scrambled in memory; ToMap and parse see the plain values, and
	// a field no setter touched reads 0.
	[Fact]
	public void userNumbersSurviveToMapAndParse()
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
	// Utl.nowMS, and the daily counters clear when the server's day turns.
	[Fact]
	public void serverClockTurnsTheDay()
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
	}

	// The event table comes from JSON (numbers are doubles): an active event takes its reduction
	// off a pet's cost.
	[Fact]
	public void eventTableReducesAPetsCost()
	{
		GlVar.FAEventCfg = (Hashtable)JSON.JsonDecode("{\"isActive\":true,\"petCostReduce\":20}");
		Assert.Equal(120, new DBWarUnit { BuildCost = 150 }.BuildCost);
	}

	// The PvE result reads the npc tables whatever number type they hold (loot is kept as long)
	// and a missing entry as 0.
	[Fact]
	public void npcTablesAreReadLeniently()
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
	public void messagesParseFromTheWire()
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

	// Chat and mail text is masked word by word, in any case; a name is checked with its spaces
	// taken out, as NPanelSetName does.
	[Theory]
	[InlineData("you BadWord!", "you *******!")]
	[InlineData("违禁词ok", "***ok")]
	[InlineData("fair winds", "fair winds")]
	public void chatTextIsFiltered(string text, string sent)
	{
		Assert.Equal(sent, Trie.getInstanse().filter(text));
	}

	[Theory]
	[InlineData("bad word", true)]
	[InlineData("Forbidden Word 7", true)]
	[InlineData("Captain", false)]
	public void nameIsChecked(string name, bool unlawful)
	{
		Assert.Equal(unlawful, Trie.getInstanse().isUnlawful(name.Replace(" ", string.Empty)));
	}

	// The settings panel's language buttons switch the text; a key without an entry, or text that
	// is already localized, comes back as it is.
	[Fact]
	public void languageButtonsSwitchTheText()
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
	public void monthlyPackShowsItsEndDate(int year, int month, int day, string shown)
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
