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
}
