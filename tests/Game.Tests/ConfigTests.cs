using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    static readonly Dictionary<string, string> Local = new Dictionary<string, string>
    {
        { "DataTable/ConfigServerEvent", "{\"event_type\":1,\"event_id\":7}" },
        { "DataTable/ConfigDefaultNewUser", "{\"listItemDefault\":[{\"objectType\":0,\"id\":1,\"amount\":1}],\"versionGame\":\"1.0\"}" },
        { "DataTable/ConfigCollectEvent", "{\"records\":[{\"id\":9,\"event_id\":9}]}" },
        { "DataTable/ConfigWeapon", "{\"records\":[{\"id\":3}]}" },
    };

    static int Init()
    {
        int calls = 0;
        new GameObject("ConfigManager").AddComponent<ConfigManager>().Init(() => Interlocked.Increment(ref calls));
        Assert.True(Engine.RunUntil(() => Volatile.Read(ref calls) > 0, 2000));
        Engine.RunUntil(() => false, 30); // room for a second callback
        return calls;
    }

    [Fact]
    public void Init_LoadsTablesThenAppliesRemoteValues()
    {
        TestScene.Fresh(Local, "{\"ConfigServerEventData\":{\"event_type\":2,\"event_id\":5,\"time_start\":\"a\",\"time_end\":\"b\"}," +
            "\"ConfigDefaultNewUser\":{\"listItemDefault\":[{\"objectType\":4,\"id\":2,\"amount\":10}],\"versionGame\":\"2.0\"}," +
            "\"ConfigCollectEvent\":{\"records\":[{\"id\":1,\"event_id\":5}]}}");
        Assert.Equal(1, Init());
        ConfigServerEvent ev = ConfigManager.configServerEvent;
        Assert.Equal((TypeEvent.Collect, 5, "a", "b"), (ev.event_type, ev.event_id, ev.time_start, ev.time_end));
        Assert.Equal("2.0", ConfigManager.configDefaultNewUser.versionGame);
        ObjectData item = Assert.Single(ConfigManager.configDefaultNewUser.listItemDefault);
        Assert.Equal((ObjectType.material, 2, 10), (item.objectType, item.id, item.amount));
        Assert.Equal(1, Assert.Single(ConfigManager.configCollectEvent.records).id);
        Assert.NotNull(ConfigManager.configWeapon.GetRecord(3));
        Assert.NotNull(ConfigManager.configCollectIEventExchange);
    }

    [Fact]
    public void Init_WithoutRemoteFile_CallsBackWithNoEventAndLocalTables()
    {
        TestScene.Fresh(Local);
        Assert.Equal(1, Init());
        Assert.Equal(TypeEvent.None, ConfigManager.configServerEvent.event_type);
        Assert.Equal("1.0", ConfigManager.configDefaultNewUser.versionGame);
        Assert.Equal(9, Assert.Single(ConfigManager.configCollectEvent.records).id);
    }

    static T Table<T, R>(params R[] rows) where T : BNDataTable<R> where R : class
    {
        T t = ScriptableObject.CreateInstance<T>();
        t.records = new List<R>(rows);
        return t;
    }

    [Fact]
    public void TableLookups_MatchEveryKey()
    {
        ConfigEnemyNormal waves = Table<ConfigEnemyNormal, ConfigEnemyNormalRecord>(
            new ConfigEnemyNormalRecord { id = 1, wave_id = 1, battle_id = 1 }, new ConfigEnemyNormalRecord { id = 2, wave_id = 1, battle_id = 2 },
            new ConfigEnemyNormalRecord { id = 3, wave_id = 2, battle_id = 1 }, new ConfigEnemyNormalRecord { id = 4, wave_id = 1, battle_id = 1 });
        Assert.Equal(new[] { 1, 4 }, waves.GetListWaveConfig(1, 1).ConvertAll(r => r.id));
        Assert.Same(waves.records[2], waves.GetRecord(3));
        Assert.Null(waves.GetRecord(5));

        ConfigEnemyLevel levels = Table<ConfigEnemyLevel, ConfigEnemyLevelRecord>(
            new ConfigEnemyLevelRecord { id = 1, enemy_id = 1, enemy_level_id = 2 }, new ConfigEnemyLevelRecord { id = 2, enemy_id = 2, enemy_level_id = 1 });
        Assert.Equal(2, levels.GetConfig(2, 1).id);
        Assert.Null(levels.GetConfig(1, 1));

        ConfigBossAroundPath paths = Table<ConfigBossAroundPath, ConfigBossAroundPathRecord>(
            new ConfigBossAroundPathRecord { id = 1, battle_id = 1, scene_path_id = 4 }, new ConfigBossAroundPathRecord { id = 2, battle_id = 1, scene_path_id = 3 },
            new ConfigBossAroundPathRecord { id = 3, battle_id = 2, scene_path_id = 3 }, new ConfigBossAroundPathRecord { id = 4, battle_id = 1, scene_path_id = 3, boss_type = (BossType)1 });
        List<List<ConfigBossAroundPathRecord>> byPath = paths.GetListScenePathID(new List<int> { 3, 4 }, 1, BossType.BossLaser);
        Assert.Equal(new[] { 2, 1 }, byPath.ConvertAll(l => Assert.Single(l).id));

        Assert.Equal(new[] { 1, 1, 2 }, new ConfigMissionDetailRecord { enemyDropList = "1;1;2" }.GetListEnemyDrop());
        Assert.Empty(new ConfigEnemyBossAroundRecord { path_list = "" }.GetListPathID());
    }
}
