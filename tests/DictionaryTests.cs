/*
 * Integration tests over a live database named by BACKEND_DB or a local default. xUnit builds a
 * new instance per test, so the constructor wipes and reseeds the dictionary, item and role tables
 * before every test. The tests call both GetDictionaries overloads, the static GetCustomDBSql and
 * the base repository operations, and compare JSON text or names. App.User is static, so the role
 * test sets it itself.
 */
using System.Text.Json;
using Dapper;
using DORDEBEX_Core;
using DORDEBEX_Core.DB;
using DORDEBEX_Model.Models;
using DORDEBEX_Model.Models.System;
using IxlaRo;
using MySqlConnector;
using SqlSugar;

public class DictionaryTests
{
    static readonly string Cs = Environment.GetEnvironmentVariable("BACKEND_DB") ?? "Server=localhost;Database=backend;User=backend;Password=backend";
    static readonly UnitOfWorkManage Uow = new(new SqlSugarClient(new ConnectionConfig { ConnectionString = Cs }));
    readonly Sys_DictionaryRepository repo = new(Uow);
    /// <summary>
    /// Role 1 with children 2 and 3; seeded role 4 is left out.
    /// </summary>
    readonly List<RoleNodes> nodes = [new() { Id = 1 }, new() { Id = 2, ParentId = 1 }, new() { Id = 3, ParentId = 1 }];

    public DictionaryTests()
    {
        using var db = new MySqlConnection(Cs);
        db.Execute("DELETE FROM Sys_Dictionary; DELETE FROM Sys_DictionaryList; DELETE FROM Sys_Role");
        // Shared by roles and tree_roles, so any difference in their output comes from the
        // dictionary number alone.
        const string roleSql = "SELECT RoleId AS `key`, RoleName AS value FROM Sys_Role";
        // Values are positional (DicId, DicNo, Config, Sql, Enable), so they must follow the
        // table's column order.
        db.Execute("INSERT INTO Sys_Dictionary VALUES (@Id, @No, '{}', @Sql, @Enable)", new[] {
            new { Id = 1, No = "status", Sql = (string)null, Enable = 1 },
            new { Id = 2, No = "sqlDic", Sql = "SELECT 'a' AS `key`, 'A' AS value", Enable = 1 },
            new { Id = 3, No = "off", Sql = (string)null, Enable = 0 },
            new { Id = 4, No = "roles", Sql = roleSql, Enable = 1 },
            new { Id = 5, No = "tree_roles", Sql = roleSql, Enable = 1 } });
        db.Execute("INSERT INTO Sys_DictionaryList VALUES (@Id, @Name, @Value, @Order)", new[] {
            new { Id = 1, Name = "On", Value = "1", Order = 1 },
            new { Id = 1, Name = "Off", Value = "0", Order = 2 },
            new { Id = 2, Name = "static", Value = "s", Order = 1 },
            new { Id = 3, Name = "x", Value = "x", Order = 1 } });
        // Role 3 is disabled, and role 4 lies outside nodes.
        db.Execute("INSERT INTO Sys_Role VALUES (@Id, @Parent, @Name, @Enable)", new[] {
            new { Id = 1, Parent = 0, Name = "Admin", Enable = 1 },
            new { Id = 2, Parent = 1, Name = "Editor", Enable = 1 },
            new { Id = 3, Parent = 1, Name = "Gone", Enable = 0 },
            new { Id = 4, Parent = 0, Name = "Other", Enable = 1 } });
    }

    static string Json(object data) => JsonSerializer.Serialize(data);

    [Fact]
    public void FrontEndDictionariesGiveItemsOrSqlRows()
    {
        // off has Enable 0 and unknown has no row, so neither comes back.
        var dics = repo.GetDictionaries(["status", "sqlDic", "off", "unknown"], nodes).ToList();
        Assert.Equal(["status", "sqlDic"], dics.Select(d => d.DicNo));
        Assert.Equal("{}", dics[0].Config);
        // Off comes before On here, though OrderNo puts On first.
        Assert.Equal("""[{"key":"0","value":"Off"},{"key":"1","value":"On"}]""", Json(dics[0].Data));
        Assert.Equal("""[{"key":"a","value":"A"}]""", Json(dics[1].Data));
        // With executeSql false, the stored item takes the place of the SQL rows.
        Assert.Equal("""[{"key":"s","value":"static"}]""", Json(repo.GetDictionaries(["sqlDic"], nodes, false).Single().Data));
    }

    [Fact]
    public void RoleListsFollowTheSignedInUser()
    {
        App.User = new CurrentUser { RoleId = 1 };
        var dics = repo.GetDictionaries(["roles", "tree_roles"], nodes).ToList();
        // Gone is in nodes but is left out; Other is not in nodes.
        Assert.Equal("""[{"key":"1","value":"Admin"},{"key":"2","value":"Editor"}]""", Json(dics[0].Data));
        // Same rows as roles, plus id, parentId and numeric keys.
        Assert.Equal("""[{"id":1,"parentId":0,"key":1,"value":"Admin"},{"id":2,"parentId":1,"key":2,"value":"Editor"}]""", Json(dics[1].Data));
        Assert.Equal("SELECT 1", Sys_DictionaryRepository.GetCustomDBSql("status", "SELECT 1", nodes));
        // No nodes gives an empty list.
        Assert.Equal("[]", Json(repo.GetDictionaries(["roles"], []).Single().Data));
        App.User = new CurrentUser { IsSuperAdmin = true };
        // A super admin with RoleId 0 also sees the disabled role Gone.
        Assert.Contains("Gone", Json(repo.GetDictionaries(["roles"], nodes).Single().Data));
    }

    [Fact]
    public void EntityDictionariesLoadItemsOrSqlRows()
    {
        var dics = repo.GetDictionaries(["status", "sqlDic", "off"]).ToList();
        Assert.Equal(["status", "sqlDic"], dics.Select(d => d.DicNo));
        // Here On precedes Off, the reverse of the DTO data above.
        Assert.Equal(["On", "Off"], dics[0].DicList.Select(l => l.DicName));
        // The SQL row becomes the only item, replacing the stored one.
        Assert.Equal("a", dics[1].DicList.Single().DicValue);
    }

    [Fact]
    public void DictionaryItemsReadThroughTheBaseOperations()
    {
        var items = new Sys_DictionaryListRepository(Uow);
        // MySQL returns COUNT(*) as a 64-bit integer, hence 4L for the four seeded items.
        Assert.Equal(4L, items.QueryDynamicDataBySql("SELECT COUNT(*) AS n FROM Sys_DictionaryList").Single().n);
        Assert.Equal(["On", "Off"], items.Db.Queryable<Sys_DictionaryList>().Where(l => l.DicId == 1).ToList().Select(l => l.DicName));
    }
}
