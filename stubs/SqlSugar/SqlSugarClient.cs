// Stand-in for SqlSugar's client: only the members the project calls, working through Dapper over MariaDB.
using System.Collections.Generic;
using System.Linq;
using Dapper;
using MySqlConnector;

namespace SqlSugar
{
    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
    }

    public class SqlSugarClient
    {
        public SqlSugarClient(ConnectionConfig config) => Ado = new AdoProvider(config.ConnectionString);

        public AdoProvider Ado { get; }

        public SugarQueryable<T> Queryable<T>() => new SugarQueryable<T>(Ado);
    }

    public class AdoProvider
    {
        private readonly string connectionString;

        public AdoProvider(string connectionString) => this.connectionString = connectionString;

        public List<T> SqlQuery<T>(string sql)
        {
            using var connection = new MySqlConnection(connectionString);
            return connection.Query<T>(sql).ToList();
        }
    }
}
