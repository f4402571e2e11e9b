/*
 * Tests the player-data manager against its save file in the test's own data folder. A first load
 * writes defaults, saved values survive a restart, unreadable files are replaced by defaults,
 * points are clamped, and the level tables load. Load builds a scene holding only the manager and
 * steps one frame so it starts. The last test checks BoxingPacker on its own, including which
 * boxed types values come back as.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MsgPack;
using UnityEngine;
using Xunit;

public class SaveDataTests : World
{
	string SaveFile { get { return Path.Combine(DataDir, "PDATA.bin"); } }

	/// <summary>
	/// Steps one frame so the new component's start-up runs before the test reads the static
	/// Instance.
	/// </summary>
	PlayerDataManagerScript Load()
	{
		Scene("Data", () => new GameObject("PlayerDataManager").AddComponent<PlayerDataManagerScript>());
		Engine.Step();
		return PlayerDataManagerScript.Instance;
	}

	[Fact]
	public void FirstStartWritesDefaultsAndSavedDataComesBack()
	{
		PlayerDataManagerScript pd = Load();
		Assert.True(File.Exists(SaveFile));
		// With the file deleted, DataLoad reports false and writes a fresh file, and the PlayCt of
		// 9 set just before is replaced by the default 0.
		File.Delete(SaveFile);
		pd.GameData.PlayCt = 9;
		Assert.False(pd.DataLoad());
		Assert.True(File.Exists(SaveFile));
		GameDataClass g = pd.GameData;
		Assert.Equal((0, 21, 4, 4, 1), (g.TutorialSt, g.ReviewCt, g.ZenmenKoukokuCt, g.MovieKoukokuCt, g.MovieMitaCt));
		Assert.Equal((0, 0UL, 0m, 0UL, 0, false), (g.StageClearNo, g.MaxPoint, g.Point, g.PlayCt, g.GunDamageLv + g.GunKankakuLv + g.GunKoukaTimeLv + g.JumpLv + g.HpLv + g.LuckLv, g.SoundMute));

		g.Point = 999999999999999999999999999m;
		g.MaxPoint = ulong.MaxValue - 5;
		g.PlayCt = 7; g.TutorialSt = -1; g.SoundMute = true; g.HpLv = 2;
		pd.SaveData();
		byte[] packed = new ObjectPacker().Pack(g);
		// The file on disk differs from the plain ObjectPacker bytes of the same data, so the save
		// is not a raw MessagePack dump.
		Assert.NotEqual(packed, File.ReadAllBytes(SaveFile));

		Start();
		pd = Load();
		Assert.True(pd.DataLoad());
		g = pd.GameData;
		Assert.Equal((999999999999999999999999999m, ulong.MaxValue - 5, 7UL, -1, true, 2), (g.Point, g.MaxPoint, g.PlayCt, g.TutorialSt, g.SoundMute, g.HpLv));
	}

	[Fact]
	public void UnreadableSaveIsReplacedByDefaults()
	{
		PlayerDataManagerScript pd = Load();
		pd.GameData.PlayCt = 3;
		pd.SaveData();
		byte[] good = File.ReadAllBytes(SaveFile);
		byte[] twice = new AesCryptography().Encrypt(new BoxingPacker().Pack(new[] { new KeyValuePair<int, int>(1, 1), new KeyValuePair<int, int>(1, 2) }));
		// Three bad files are tried: the first half of a good save, 16 arbitrary bytes, and an
		// encrypted pack of two pairs sharing key 1. After each restart the manager holds
		// defaults, and DataLoad then succeeds because a fresh file was written.
		foreach (byte[] bad in new[] { good[..(good.Length / 2)], new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 }, twice })
		{
			File.WriteAllBytes(SaveFile, bad);
			Start();
			pd = Load();
			Assert.Equal(0UL, pd.GameData.PlayCt);
			Assert.Equal(21, pd.GameData.ReviewCt);
			Assert.True(pd.DataLoad());
		}
	}

	[Fact]
	public void PointsStopAtTheCapAndAtZero()
	{
		PlayerDataManagerScript pd = Load();
		pd.GameData.Point = 999999999999999999999999990m;
		// 990 + 100 would pass the cap, so Point stops at 27 nines; 50 − 80 stops at 0 instead of
		// going negative.
		pd.AddPoint(100m);
		Assert.Equal(999999999999999999999999999m, pd.GameData.Point);
		pd.GameData.Point = 50;
		pd.AddPoint(-80m);
		Assert.Equal(0m, pd.GameData.Point);
	}

	[Fact]
	public void LevelTablesLoadAtStart()
	{
		PlayerDataManagerScript pd = Load();
		Entity_PlayerStatus.Param p0 = pd.ExPlayerStatusData.param[0];
		Assert.Equal((3, 2, 10m, 3f, 5f), (p0.HpNum, p0.JumpNum, (decimal)p0.GunDamage * (decimal)p0.GunDamageKeisuu, p0.GunKankaku, p0.GunTime));
		Assert.InRange(p0.GunDamagePoint, 1, 100);
		foreach (Entity_PlayerStatus.Param p in pd.ExPlayerStatusData.param) Assert.InRange(p.HpNum, 1, 5);
		Entity_PlayerStatus.Param last = pd.ExPlayerStatusData.param[pd.ExPlayerStatusData.param.Count - 1];
		// The last row holds -1 for GunDamagePoint, outside the 1 to 100 range the first row
		// keeps.
		Assert.Equal(-1, last.GunDamagePoint);
		Assert.True(pd.ExShuukaiStatusData.param.Count >= 4);
		foreach (Entity_StageShuukai.Param s in pd.ExShuukaiStatusData.param)
			Assert.Equal((9, 9, 9), (s.RunScoreBai.Length, s.TekiScoreBai.Length, s.TekiHpBai.Length));
	}

	[Fact]
	public void BoxingPackerRoundTripsToTheBoxedTypes()
	{
		var bp = new BoxingPacker();
		object Round(object o) { return bp.Unpack(bp.Pack(o)); }
		// Small signed integers come back as int, and byte and ushort as uint, so the expected
		// values carry those types.
		Assert.Equal(5, Round((sbyte)5));
		Assert.Equal(-100, Round((short)-100));
		Assert.Equal(int.MinValue, Round(int.MinValue));
		Assert.Equal(long.MinValue, Round(long.MinValue));
		Assert.Equal((uint)200, Round((byte)200));
		Assert.Equal((uint)60000, Round((ushort)60000));
		Assert.Equal(uint.MaxValue, Round(uint.MaxValue));
		Assert.Equal(ulong.MaxValue, Round(ulong.MaxValue));
		Assert.Equal(1.5f, Round(1.5f));
		Assert.Equal(2.25, Round(2.25));
		Assert.Equal(true, Round(true));
		Assert.Null(Round(null));
		Assert.Equal(new object[] { 1, false, null }, (object[])Round(new object[] { 1, false, null }));
		var map = (IDictionary<object, object>)Round(new Hashtable { { 1, 2.5 } });
		Assert.Equal(2.5, map[1]);
		map = (IDictionary<object, object>)Round(new[] { new KeyValuePair<int, bool>(7, true) });
		Assert.Equal(true, map[7]);
		Assert.Throws<FormatException>(() => bp.Unpack(new byte[0]));
		// A one-entry string map packs to MessagePack fixmap 0x81, fixstr 0xa1 with 'a', then
		// positive fixint 1.
		Assert.Equal(new byte[] { 0x81, 0xa1, (byte)'a', 0x01 }, bp.Pack(new Hashtable { { "a", 1 } }));
		Assert.Throws<NotSupportedException>(() => bp.Pack('x'));
		Assert.Throws<NotSupportedException>(() => bp.Pack(new object[] { new object() }));
	}
}
