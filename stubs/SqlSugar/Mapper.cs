// Stands in for SqlSugar's entity mapping and expression-to-SQL translation: a class maps to the table of
// its name, its simple properties to the columns of theirs; lambda filters become SQL with values as parameters.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace SqlSugar
{
    internal static class Mapper
    {
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> cache = new ConcurrentDictionary<Type, PropertyInfo[]>();

        public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        public static SugarColumn Attribute(PropertyInfo p) => p.GetCustomAttribute<SugarColumn>();

        public static PropertyInfo[] Properties(Type type)
        {
            return cache.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)).ToArray());
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(byte[]);
        }

        public static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is bool b) return b ? 1L : 0L;
            if (value is Enum) return Convert.ToInt64(value);
            return value;
        }

        /// <summary>Reads a column by the storage class of its value, not its declared type.</summary>
        public static object Raw(SQLiteDataReader reader, int i)
        {
            switch (reader.GetFieldAffinity(i))
            {
                case TypeAffinity.Null: return null;
                case TypeAffinity.Int64: return reader.GetInt64(i);
                case TypeAffinity.Double: return reader.GetDouble(i);
                case TypeAffinity.Blob:
                    var bytes = new byte[reader.GetBytes(i, 0, null, 0, 0)];
                    reader.GetBytes(i, 0, bytes, 0, bytes.Length);
                    return bytes;
                default: return reader.GetString(i);
            }
        }

        public static object FromDb(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return value is byte[] text ? Encoding.UTF8.GetString(text) : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type == typeof(byte[])) return value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (type == typeof(bool)) return value is string s ? s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) : Convert.ToInt64(value) != 0;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(value));
            if (type == typeof(DateTime) && value is string date) return DateTime.Parse(date, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Builds a T from the reader's columns first..first+count-1, matched to properties by name.</summary>
        public static T Read<T>(SQLiteDataReader reader, int first, int count) where T : new()
        {
            var entity = new T();
            var properties = Properties(typeof(T));
            for (int i = first; i < first + count; i++)
            {
                var property = properties.FirstOrDefault(p => string.Equals(p.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase));
                var value = Raw(reader, i);
                if (property != null && value != null) property.SetValue(entity, FromDb(value, property.PropertyType));
            }
            return entity;
        }
    }

    /// <summary>Translates the filter lambdas the callers write: comparisons, &&, ||, !, Equals and constants.</summary>
    internal class SqlTranslator
    {
        private readonly Dictionary<ParameterExpression, string> aliases = new Dictionary<ParameterExpression, string>();
        public readonly List<SugarParameter> Parameters;

        public SqlTranslator(LambdaExpression lambda, List<SugarParameter> parameters)
        {
            for (int i = 0; i < lambda.Parameters.Count; i++) aliases[lambda.Parameters[i]] = "t" + i;
            Parameters = parameters;
        }

        public string Condition(Expression e)
        {
            if (!UsesParameters(e) && Expression.Lambda(e).Compile().DynamicInvoke() is bool b) return b ? "1 = 1" : "1 = 0";
            var sql = Visit(e);
            return IsColumn(e) ? sql + " = 1" : sql;
        }

        public string Column(Expression e) => Visit(e);

        public string Value(object value)
        {
            var name = "@p" + Parameters.Count;
            Parameters.Add(new SugarParameter(name, Mapper.ToDb(value)));
            return name;
        }

        private static Expression Strip(Expression e)
        {
            while (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked) e = ((UnaryExpression)e).Operand;
            if (e is MemberExpression m && m.Member.Name == "Value" && m.Expression != null && Nullable.GetUnderlyingType(m.Expression.Type) != null) return Strip(m.Expression);
            return e;
        }

        private bool IsColumn(Expression e) => Strip(e) is MemberExpression m && m.Expression is ParameterExpression p && aliases.ContainsKey(p);

        private bool UsesParameters(Expression e)
        {
            var found = false;
            new Finder(p => found |= aliases.ContainsKey(p)).Visit(e);
            return found;
        }

        private string Visit(Expression e)
        {
            e = Strip(e);
            if (IsColumn(e))
            {
                var m = (MemberExpression)e;
                return aliases[(ParameterExpression)m.Expression] + "." + Mapper.Quote(m.Member.Name);
            }
            if (!UsesParameters(e))
            {
                return Value(Expression.Lambda(e).Compile().DynamicInvoke());
            }
            switch (e)
            {
                case BinaryExpression b when b.NodeType == ExpressionType.AndAlso || b.NodeType == ExpressionType.OrElse:
                    return "(" + Condition(b.Left) + (b.NodeType == ExpressionType.AndAlso ? " AND " : " OR ") + Condition(b.Right) + ")";
                case BinaryExpression b:
                    return Compare(b.Left, b.Right, b.NodeType);
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return "NOT (" + Condition(u.Operand) + ")";
                case MethodCallExpression c when c.Method.Name == "Equals" && c.Object != null && c.Arguments.Count == 1:
                    return Compare(c.Object, c.Arguments[0], ExpressionType.Equal);
            }
            throw new NotSupportedException("SqlSugar stand-in cannot translate: " + e);
        }

        private string Compare(Expression left, Expression right, ExpressionType op)
        {
            if (!UsesParameters(right) && Expression.Lambda(Strip(right)).Compile().DynamicInvoke() == null && (op == ExpressionType.Equal || op == ExpressionType.NotEqual))
            {
                return Visit(left) + (op == ExpressionType.Equal ? " IS NULL" : " IS NOT NULL");
            }
            string symbol;
            switch (op)
            {
                case ExpressionType.Equal: symbol = " = "; break;
                case ExpressionType.NotEqual: symbol = " <> "; break;
                case ExpressionType.LessThan: symbol = " < "; break;
                case ExpressionType.LessThanOrEqual: symbol = " <= "; break;
                case ExpressionType.GreaterThan: symbol = " > "; break;
                case ExpressionType.GreaterThanOrEqual: symbol = " >= "; break;
                default: throw new NotSupportedException("SqlSugar stand-in cannot translate operator " + op);
            }
            return Visit(left) + symbol + Visit(right);
        }

        private class Finder : ExpressionVisitor
        {
            private readonly Action<ParameterExpression> found;
            public Finder(Action<ParameterExpression> found) { this.found = found; }
            protected override Expression VisitParameter(ParameterExpression node) { found(node); return node; }
        }
    }
}
