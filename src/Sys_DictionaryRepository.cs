/*
 * Turns stored dictionary definitions into key/value option lists, and can replace a dictionary's
 * fixed entries with the rows its own SQL returns. The public methods load enabled dictionaries
 * with their child entries. When executeSql is true and a dictionary has SQL, they run it through
 * Query or, for tree_roles, QueryRole, and both expect columns named key and value. Role
 * dictionaries first pass through GetCustomDBSql, which for users who are not super admins swaps
 * the stored SQL for a Sys_Role query limited to the supplied role nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Core.DB;
using DORDEBEX_DTO.System;
using DORDEBEX_ISystemRepository;
using DORDEBEX_Model.Models;
using DORDEBEX_Model.Models.System;

namespace IxlaRo
{
    public class Sys_DictionaryRepository : RepositoryBase<Sys_Dictionary>, ISys_DictionaryRepository
    {
        public Sys_DictionaryRepository(IUnitOfWorkManage unitOfWorkManage) : base(unitOfWorkManage) { }

        /// <summary>
        /// 获取指定的字典数据
        /// </summary>
        /// <param name="dicNos"></param>
        /// <returns></returns>
        public IEnumerable<VueDictionaryDTO> GetDictionaries(IEnumerable<string> dicNos,List<RoleNodes> roleNodes, bool executeSql = true)
        {
            //加载所有的字典选项
            var allDic = GetAllDictionary();
            List<VueDictionaryDTO> arr = new List<VueDictionaryDTO>();
            // The filter runs in memory, so output follows database order rather than the order of
            // dicNos, a repeated number still yields one entry, and unknown numbers are dropped.
            foreach (var x in allDic.Where(x => dicNos.Contains(x.DicNo)))
            {
                
                VueDictionaryDTO vuedic = new VueDictionaryDTO();
                vuedic.DicNo = x.DicNo;
                vuedic.Config = x.Config;
                // Fixed entries, highest OrderNo first, are the default and remain when executeSql
                // is false or the dictionary has no SQL.
                vuedic.Data = x.DicList.OrderByDescending(o => o.OrderNo).Select(list => new { key = list.DicValue, value = list.DicName });
                if (executeSql)
                {
                    var sql = x.Sql;
                    if (!string.IsNullOrEmpty(sql))
                    {
                        switch(x.DicNo) 
                        {
                            case "tree_roles":
                                // Tree roles keep id and parentId so the client can nest them, and
                                // they are sorted by ascending id rather than by order number.
                                vuedic.Data = QueryRole(GetCustomDBSql(x.DicNo, sql, roleNodes)).OrderBy(x => x.id).Select(list => new { id=list.id, parentId=list.parentId, key = list.DicValue, value = list.DicName });
                                break;
                          default :
                                // Query sets only name and value on each row, so this stable sort
                                // compares equal defaults and keeps the rows in the order the SQL
                                // returned them.
                                vuedic.Data = Query(GetCustomDBSql(x.DicNo, sql, roleNodes)).OrderByDescending(o => o.OrderNo).Select(list => new { key = list.DicValue, value = list.DicName });
                                break;
                        }
                    }
                    
                }
                arr.Add(vuedic);
            }
            return arr;
        }
        /// <summary>
        /// 查询角色表
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private List<SourceKeyVaule> QueryRole(string sql)
        {
            List<SourceKeyVaule> result = new List<SourceKeyVaule>();
            try
            {
                // Rows are bound dynamically, so the SQL must return id, parentId, key and value
                // columns, and key must convert to int for DicValue or the call fails at run time.
                result = QueryDynamicDataBySql(sql).Select(s =>
               {
                   SourceKeyVaule sd = new SourceKeyVaule();
                   sd.id = s.id;
                   sd.parentId = s.parentId;
                   sd.DicName = s.value;
                   sd.DicValue = s.key;
                   return sd;
               }).ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 获取自定义数据sql
        /// </summary>
        /// <param name="dicNo"></param>
        /// <param name="originalSql"></param>
        /// <returns></returns>
		public static string GetCustomDBSql(string dicNo, string originalSql, List<RoleNodes> roleNodes )
        {
            // Only the three role dictionaries are rewritten, and any other dicNo returns
            // originalSql untouched.
            switch (dicNo)
            {
                case "roles":
                case "t_roles":
                case "tree_roles":
                    originalSql = GetRolesSql(originalSql, roleNodes);
                    break;
            }
            return originalSql;
        }


        /// <summary>
        /// 获取角色权限Sql
        /// </summary>
        /// <param name="originalSql"></param>
        /// <returns></returns>
        public static string GetRolesSql(string originalSql, List<RoleNodes> roleNodes)
        {
            // Relies on App.User being set when the method is called, and super admins get the
            // stored SQL unchanged.
            var user = DORDEBEX_Core.App.User;
            //角色可以分配的角色节点
            if (user.IsSuperAdmin)
            {
                return originalSql;
            }
            var roles = roleNodes.Where(x => x.Id == user.RoleId).Select(s => new RoleNodes { Id = s.Id, ParentId = 0, RoleName = s.RoleName }).ToList();
            // Every node passed in becomes an allowed id, so the caller must supply only
            // assignable roles (none gives no rows); the stored SQL is not used.
            List<int> roleIds = roleNodes.Select(x => x.Id).ToList();
            // The aliases match what Query and QueryRole read, so for role nodes with ids 3 and 5
            // the filter becomes RoleId in (3,5) and only enabled roles come back.
            return $@"SELECT RoleId as 'key',RoleId AS id,ParentId AS parentId,RoleName as 'value' FROM Sys_Role 
                      WHERE Enable=1  and RoleId in ({(roleIds.Count == 0 ? "NULL" : string.Join(',', roleIds))})";
        }

        public IEnumerable<Sys_Dictionary> GetDictionaries(IEnumerable<string> dicNos, bool executeSql = true)
        {
            // ToList binds the call to the private List<string> overload that reads the database,
            // and passing dicNos as it is would pick this method again and recurse.
            var dics = GetDictionaries(dicNos.ToList());
            foreach (var dic in dics)
            {
                if (executeSql)
                {
                    var sql = dic.Sql;
                    if (string.IsNullOrEmpty(sql))
                        continue;
                    // Replaces the stored entries on the loaded entity, while dictionaries without
                    // SQL keep their own lists.
                    dic.DicList = Query(sql);
                }
            }
            return dics;
        }

        /// <summary>
        /// 获取归结为keyvalue格式的结果
        /// </summary>
        /// <returns></returns>
        private List<Sys_DictionaryList> Query(string sql)
        {
            List<Sys_DictionaryList> result = new List<Sys_DictionaryList>();
            try
            {
                result = QueryDynamicDataBySql(sql).Select(s =>
                {
                    Sys_DictionaryList sd = new Sys_DictionaryList();
                    sd.DicName = s.value;
                    // ToString lets both numeric and text keys fill the string DicValue.
                    sd.DicValue = s.key.ToString();
                    return sd;
                }).ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 获取指定的字典数据
        /// </summary>
        /// <param name="dicNos"></param>
        /// <returns></returns>
        private List<Sys_Dictionary> GetDictionaries(List<string> dicNos)
        {
            // Unlike GetAllDictionary, this filters by number in the database and loads only
            // enabled dictionaries with their entries.
            return Db.Queryable<Sys_Dictionary>().Where(x => x.Enable == 1 && dicNos.Contains(x.DicNo))
                .Includes(x => x.DicList)
                .ToList();
        }

        /// <summary>
        /// 获取所有的选项及其从表
        /// </summary>
        /// <returns></returns>
        private List<Sys_Dictionary> GetAllDictionary()
        {
            // Loads every enabled dictionary with its entries, and the caller narrows the set in
            // memory.
            return Db.Queryable<Sys_Dictionary>().Includes(x => x.DicList)
                .Where(x => x.Enable == 1)
                .ToList();
        }

        /// <summary>
        /// Inside this repository the name resolves to this nested type rather than the
        /// namespace-level one, so QueryRole gets int id, parentId and DicValue fields.
        /// </summary>
        public class SourceKeyVaule
        {
            public int id { get; set; }
            public int parentId { get; set; }
            public string DicName { get; set; }
            public int DicValue { get; set; }
        }
    }
}
