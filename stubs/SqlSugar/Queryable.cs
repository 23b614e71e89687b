// Stands in for SqlSugar's queryable, insertable, updateable and deleteable builders: filters, joins and
// orderings go to SQLite as parameterised SQL; projections (Select) are applied in memory to the rows read.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    /// <summary>SQL shared by the one-, two- and three-table queries: tables t0, t1, t2.</summary>
    public abstract class QueryBase
    {
        internal readonly SqlSugarClient Client;
        internal readonly Type[] Types;
        internal readonly List<SugarParameter> Parameters = new List<SugarParameter>();
        internal readonly List<string> Joins = new List<string>();
        internal readonly List<string> Filters = new List<string>();
        internal readonly List<string> Orders = new List<string>();
        internal string Columns;

        internal QueryBase(SqlSugarClient client, LambdaExpression joins, params Type[] types)
        {
            Client = client;
            Types = types;
            if (joins == null) return;
            var translator = new SqlTranslator(joins, Parameters);
            var arguments = ((NewExpression)joins.Body).Arguments;
            for (int i = 0; i + 1 < arguments.Count; i += 2)
            {
                Joins.Add(" LEFT JOIN " + Mapper.Quote(types[i / 2 + 1].Name) + " t" + (i / 2 + 1)
                    + " ON " + translator.Condition(arguments[i + 1]));
            }
        }

        internal void AddFilter(LambdaExpression filter) => Filters.Add(new SqlTranslator(filter, Parameters).Condition(filter.Body));

        internal void AddOrder(LambdaExpression order, OrderByType type) => Orders.Add(new SqlTranslator(order, Parameters).Column(order.Body) + (type == OrderByType.Desc ? " DESC" : ""));

        internal string Sql(string select, int? limit = null)
        {
            var sql = "SELECT " + select + " FROM " + Mapper.Quote(Types[0].Name) + " t0" + string.Concat(Joins);
            if (Filters.Count > 0) sql += " WHERE " + string.Join(" AND ", Filters);
            if (Orders.Count > 0) sql += " ORDER BY " + string.Join(", ", Orders);
            return limit == null ? sql : sql + " LIMIT " + limit;
        }

        /// <summary>Each row read as one entity per table; with a left join a missing row comes back with default values.</summary>
        internal List<object[]> Rows(int? limit = null)
        {
            var select = Columns ?? string.Join(", ", Types.Select((t, i) => "t" + i + ".*"));
            var widths = Types.Select(t => Client.TableColumns(t.Name).Count).ToArray();
            var readers = Types.Select(t => typeof(Mapper).GetMethod("Read").MakeGenericMethod(t)).ToArray();
            return Client.Read(Sql(select, limit), Parameters, reader =>
            {
                var row = new object[Types.Length];
                for (int i = 0, first = 0; i < Types.Length; first += widths[i], i++)
                {
                    var count = Columns != null ? reader.FieldCount : widths[i];
                    row[i] = readers[i].Invoke(null, new object[] { reader, first, count });
                }
                return row;
            });
        }

        internal bool Exists() => Client.Run(Sql("1", 1), Parameters, c => c.ExecuteScalar()) != null;
    }

    public class SugarQueryable<T> : QueryBase where T : class, new()
    {
        internal SugarQueryable(SqlSugarClient client) : base(client, null, typeof(T)) { }

        public SugarQueryable<T> Where(Expression<Func<T, bool>> expression) { AddFilter(expression); return this; }

        /// <summary>A raw column list (SQL written by the caller).</summary>
        public SugarQueryable<T> Select(string selectValue) { Columns = selectValue; return this; }

        public SugarQueryable<T> In<TValue>(Expression<Func<T, object>> column, TValue[] values)
        {
            var translator = new SqlTranslator(column, Parameters);
            Filters.Add(values.Length == 0 ? "1 = 0" : translator.Column(column.Body) + " IN (" + string.Join(", ", values.Select(v => translator.Value(v))) + ")");
            return this;
        }

        public SugarSelected<TResult> Select<TResult>(Expression<Func<T, TResult>> expression)
        {
            var select = expression.Compile();
            return new SugarSelected<TResult>(limit => Rows(limit).Select(r => select((T)r[0])).ToList());
        }

        public List<T> ToList() => Rows().Select(r => (T)r[0]).ToList();

        public T First() => Rows(1).Select(r => (T)r[0]).FirstOrDefault();

        public T First(Expression<Func<T, bool>> expression) => Where(expression).First();

        public bool Any(Expression<Func<T, bool>> expression) => Where(expression).Exists();
    }

    public class SugarQueryable<T1, T2> : QueryBase where T1 : class, new() where T2 : class, new()
    {
        internal SugarQueryable(SqlSugarClient client, LambdaExpression joins) : base(client, joins, typeof(T1), typeof(T2)) { }

        public SugarQueryable<T1, T2> Where(Expression<Func<T1, T2, bool>> expression) { AddFilter(expression); return this; }

        public SugarQueryable<T1, T2> OrderBy(Expression<Func<T1, T2, object>> expression, OrderByType type = OrderByType.Asc) { AddOrder(expression, type); return this; }

        public SugarSelected<TResult> Select<TResult>(Expression<Func<T1, T2, TResult>> expression)
        {
            var select = expression.Compile();
            return new SugarSelected<TResult>(limit => Rows(limit).Select(r => select((T1)r[0], (T2)r[1])).ToList());
        }

        public List<T1> ToList() => Rows().Select(r => (T1)r[0]).ToList();
    }

    public class SugarQueryable<T1, T2, T3> : QueryBase where T1 : class, new() where T2 : class, new() where T3 : class, new()
    {
        internal SugarQueryable(SqlSugarClient client, LambdaExpression joins) : base(client, joins, typeof(T1), typeof(T2), typeof(T3)) { }

        public SugarSelected<TResult> Select<TResult>(Expression<Func<T1, T2, T3, TResult>> expression)
        {
            var select = expression.Compile();
            return new SugarSelected<TResult>(limit => Rows(limit).Select(r => select((T1)r[0], (T2)r[1], (T3)r[2])).ToList());
        }

        public List<T1> ToList() => Rows().Select(r => (T1)r[0]).ToList();
    }

    /// <summary>A query after Select: the projection runs on each row read.</summary>
    public class SugarSelected<TResult>
    {
        private readonly Func<int?, List<TResult>> read;

        internal SugarSelected(Func<int?, List<TResult>> read) { this.read = read; }

        public List<TResult> ToList() => read(null);

        public TResult First() => read(1).FirstOrDefault();
    }

    public class SugarInsertable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly T entity;
        private readonly List<string> ignored = new List<string>();

        internal SugarInsertable(SqlSugarClient client, T entity) { this.client = client; this.entity = entity; }

        public SugarInsertable<T> IgnoreColumns(Expression<Func<T, object>> columns)
        {
            var body = columns.Body is UnaryExpression u ? u.Operand : columns.Body;
            ignored.Add(((MemberExpression)body).Member.Name);
            return this;
        }

        private string Sql(List<SugarParameter> parameters)
        {
            var columns = client.TableColumns(typeof(T).Name).Select(c => c.Name).ToList();
            var properties = Mapper.Properties(typeof(T)).Where(p => !ignored.Contains(p.Name) && columns.Contains(p.Name, StringComparer.OrdinalIgnoreCase)).ToList();
            foreach (var p in properties) parameters.Add(new SugarParameter("@p" + parameters.Count, Mapper.ToDb(p.GetValue(entity))));
            return "INSERT INTO " + Mapper.Quote(typeof(T).Name) + " (" + string.Join(", ", properties.Select(p => Mapper.Quote(p.Name)))
                + ") VALUES (" + string.Join(", ", parameters.Select(p => p.ParameterName)) + ")";
        }

        public int ExecuteCommand()
        {
            var parameters = new List<SugarParameter>();
            return client.Run(Sql(parameters), parameters, c => c.ExecuteNonQuery());
        }

        public int ExecuteReturnIdentity()
        {
            var parameters = new List<SugarParameter>();
            return client.Run(Sql(parameters), parameters, c =>
            {
                c.ExecuteNonQuery();
                return (int)c.Connection.LastInsertRowId;
            });
        }
    }

    public class SugarUpdateable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly T entity;
        private readonly List<SugarParameter> parameters = new List<SugarParameter>();
        private readonly List<string> sets = new List<string>();
        private readonly List<string> filters = new List<string>();

        internal SugarUpdateable(SqlSugarClient client, T entity) { this.client = client; this.entity = entity; }

        /// <summary>it => new T { A = x, B = y }: only the columns named are set.</summary>
        public SugarUpdateable<T> SetColumns(Expression<Func<T, T>> columns)
        {
            var translator = new SqlTranslator(columns, parameters);
            foreach (MemberAssignment binding in ((MemberInitExpression)columns.Body).Bindings)
            {
                var value = Expression.Lambda(binding.Expression, columns.Parameters).Compile().DynamicInvoke(new object[] { null });
                sets.Add(Mapper.Quote(binding.Member.Name) + " = " + translator.Value(value));
            }
            return this;
        }

        public SugarUpdateable<T> Where(Expression<Func<T, bool>> expression)
        {
            filters.Add(new SqlTranslator(expression, parameters).Condition(expression.Body).Replace("t0.", ""));
            return this;
        }

        /// <summary>An entity update writes every column but the key, on the row its key (or the Where) names.</summary>
        public int ExecuteCommand()
        {
            if (entity != null)
            {
                var keys = client.KeyColumns(typeof(T));
                var keyFilters = new List<string>();
                var columns = client.TableColumns(typeof(T).Name).Select(c => c.Name).ToList();
                foreach (var p in Mapper.Properties(typeof(T)).Where(p => columns.Contains(p.Name, StringComparer.OrdinalIgnoreCase)))
                {
                    var name = "@p" + parameters.Count;
                    parameters.Add(new SugarParameter(name, Mapper.ToDb(p.GetValue(entity))));
                    if (keys.Contains(p.Name, StringComparer.OrdinalIgnoreCase))
                    {
                        keyFilters.Add(Mapper.Quote(p.Name) + " = " + name);
                    }
                    else
                    {
                        sets.Add(Mapper.Quote(p.Name) + " = " + name);
                    }
                }
                if (filters.Count == 0) filters.AddRange(keyFilters);
                if (filters.Count == 0) throw new InvalidOperationException("SqlSugar stand-in: " + typeof(T).Name + " has no primary key to update by");
            }
            var sql = "UPDATE " + Mapper.Quote(typeof(T).Name) + " SET " + string.Join(", ", sets) + " WHERE " + string.Join(" AND ", filters);
            return client.Run(sql, parameters, c => c.ExecuteNonQuery());
        }
    }

    public class SugarDeleteable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly List<SugarParameter> parameters = new List<SugarParameter>();
        private readonly List<string> filters = new List<string>();

        internal SugarDeleteable(SqlSugarClient client) { this.client = client; }

        public SugarDeleteable<T> Where(Expression<Func<T, bool>> expression)
        {
            filters.Add(new SqlTranslator(expression, parameters).Condition(expression.Body).Replace("t0.", ""));
            return this;
        }

        public int ExecuteCommand()
        {
            var sql = "DELETE FROM " + Mapper.Quote(typeof(T).Name) + (filters.Count > 0 ? " WHERE " + string.Join(" AND ", filters) : "");
            return client.Run(sql, parameters, c => c.ExecuteNonQuery());
        }
    }
}
