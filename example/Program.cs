/*
 * Prints both GetDictionaries results as indented JSON for the dictionary numbers after the first
 * two arguments, which are the role id and the super-admin flag.
 */
using System.Text.Json;
using DORDEBEX_Core;
using DORDEBEX_Core.DB;
using DORDEBEX_Model.Models.System;
using IxlaRo;
using SqlSugar;

var client = new SqlSugarClient(new ConnectionConfig
{
    ConnectionString = Environment.GetEnvironmentVariable("BACKEND_DB") ?? "Server=localhost;Database=backend;User=backend;Password=backend"
});
var repository = new Sys_DictionaryRepository(new UnitOfWorkManage(client));
// Throws unless the first two arguments parse as an int and a bool.
App.User = new CurrentUser { RoleId = int.Parse(args[0]), IsSuperAdmin = bool.Parse(args[1]) };
// Keeps the user's own role and its direct children; roles further down are dropped.
var roleNodes = client.Ado.SqlQuery<RoleNodes>("SELECT RoleId AS Id, ParentId, RoleName FROM Sys_Role")
    .Where(r => r.Id == App.User.RoleId || r.ParentId == App.User.RoleId).ToList();
var dicNos = args.Skip(2).ToArray();
var json = new JsonSerializerOptions { WriteIndented = true };
Console.WriteLine(JsonSerializer.Serialize(repository.GetDictionaries(dicNos, roleNodes), json));
Console.WriteLine(JsonSerializer.Serialize(repository.GetDictionaries(dicNos), json));
