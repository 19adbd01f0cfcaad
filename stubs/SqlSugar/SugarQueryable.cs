// Stand-in for SqlSugar's queryable: reads table typeof(T).Name, filters in memory and loads [Navigate] lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SqlSugar
{
    public class SugarQueryable<T>
    {
        private readonly AdoProvider ado;
        private readonly List<Func<T, bool>> filters = new List<Func<T, bool>>();
        private readonly List<Action<List<T>>> includes = new List<Action<List<T>>>();

        public SugarQueryable(AdoProvider ado) => this.ado = ado;

        public SugarQueryable<T> Where(Expression<Func<T, bool>> predicate)
        {
            // Runs in memory, unlike SqlSugar, which translates the expression into SQL.
            filters.Add(predicate.Compile());
            return this;
        }

        public SugarQueryable<T> Includes<TChild>(Expression<Func<T, List<TChild>>> navigation)
        {
            var list = (PropertyInfo)((MemberExpression)navigation.Body).Member;
            var column = list.GetCustomAttribute<NavigateAttribute>().Name;
            var key = typeof(T).GetProperty(column);
            var childKey = typeof(TChild).GetProperty(column);
            includes.Add(rows =>
            {
                // Reads all child rows, whereas SqlSugar fetches only the children of loaded
                // parents.
                var children = new SugarQueryable<TChild>(ado).ToList().ToLookup(c => childKey.GetValue(c));
                foreach (var row in rows)
                    list.SetValue(row, children[key.GetValue(row)].ToList());
            });
            return this;
        }

        public List<T> ToList()
        {
            var rows = ado.SqlQuery<T>($"SELECT * FROM `{typeof(T).Name}`").Where(r => filters.All(f => f(r))).ToList();
            includes.ForEach(include => include(rows));
            return rows;
        }
    }

    public enum NavigateType { OneToMany }

    [AttributeUsage(AttributeTargets.Property)]
    public class NavigateAttribute(NavigateType type, string name) : Attribute
    {
        public NavigateType Type { get; } = type;
        public string Name { get; } = name;
    }
}
