// Stand-in for a MySQL/MariaDB Entity Framework 6 provider, which NuGet does not serve:
// turns the query, insert, update and delete trees of the site into MariaDB SQL.
// Every relational node becomes a derived table; every value is a parameter.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using MySql.Data.MySqlClient;

namespace MySqlEntityProvider
{
    sealed class SqlGenerator
    {
        readonly MySqlCommand command;
        bool qualified = true;
        int aliases;

        public SqlGenerator(MySqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            foreach (KeyValuePair<string, TypeUsage> parameter in tree.Parameters)
                command.Parameters.Add(new MySqlParameter { ParameterName = parameter.Key });

            DbQueryCommandTree query = tree as DbQueryCommandTree;
            if (query != null)
                return Relation(query.Query);

            qualified = false;
            DbInsertCommandTree insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                List<DbSetClause> clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                string table = Table(insert.Target);
                string sql = "INSERT INTO " + table + " (" + string.Join(", ", clauses.Select(c => Scalar(c.Property))) +
                    ") VALUES (" + string.Join(", ", clauses.Select(c => Scalar(c.Value))) + ")";
                if (insert.Returning == null)
                    return sql;
                string key = Quote(((DbScanExpression)insert.Target.Expression).Target.ElementType.KeyMembers.Single().Name);
                return sql + ";\nSELECT " + Columns(insert.Returning) + " FROM " + table +
                    " WHERE row_count() > 0 AND " + key + " = last_insert_id()";
            }
            DbUpdateCommandTree update = tree as DbUpdateCommandTree;
            if (update != null && update.Returning == null)
                return "UPDATE " + Table(update.Target) + " SET " +
                    string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Property) + " = " + Scalar(c.Value))) +
                    " WHERE " + Scalar(update.Predicate);
            DbDeleteCommandTree delete = tree as DbDeleteCommandTree;
            if (delete != null)
                return "DELETE FROM " + Table(delete.Target) + " WHERE " + Scalar(delete.Predicate);
            throw new NotSupportedException(tree.GetType().Name);
        }

        string Relation(DbExpression e)
        {
            // Only scans, filters, projections and limits are translated; sorting, joins,
            // grouping, Skip and set operations throw NotSupportedException here, while the MySQL
            // EF6 provider generates SQL for them.
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Table(((DbScanExpression)e).Target);
                case DbExpressionKind.Filter:
                    DbFilterExpression filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Scalar(filter.Predicate);
                case DbExpressionKind.Project:
                    DbProjectExpression project = (DbProjectExpression)e;
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbExpressionKind.Limit:
                    DbLimitExpression limit = (DbLimitExpression)e;
                    return "SELECT * FROM (" + Relation(limit.Argument) + ") AS " + Quote("Limit" + aliases++) +
                        " LIMIT " + Scalar(limit.Limit);
                default:
                    throw new NotSupportedException(e.ExpressionKind.ToString());
            }
        }

        string From(DbExpressionBinding binding)
        {
            return "(" + Relation(binding.Expression) + ") AS " + Quote(binding.VariableName);
        }

        string Table(DbExpressionBinding target)
        {
            return Table(((DbScanExpression)target.Expression).Target);
        }

        static string Table(EntitySetBase set)
        {
            return Quote(set.Table ?? set.Name);
        }

        string Columns(DbExpression projection)
        {
            DbNewInstanceExpression row = projection as DbNewInstanceExpression;
            RowType type = row == null ? null : row.ResultType.EdmType as RowType;
            if (type == null)
                throw new NotSupportedException(projection.ExpressionKind.ToString());
            return string.Join(", ", row.Arguments.Select((a, i) => Scalar(a) + " AS " + Quote(type.Properties[i].Name)));
        }

        string Scalar(DbExpression e)
        {
            // Arithmetic, LIKE, casts, CASE and function calls throw here, while the MySQL EF6
            // provider translates them.
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    string name = "c" + command.Parameters.Count;
                    command.Parameters.AddWithValue(name, ((DbConstantExpression)e).Value);
                    return "@" + name;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                    DbPropertyExpression property = (DbPropertyExpression)e;
                    if (!qualified)
                        return Quote(property.Property.Name);
                    DbVariableReferenceExpression variable = property.Instance as DbVariableReferenceExpression;
                    if (variable == null)
                        throw new NotSupportedException(property.Instance.ExpressionKind.ToString());
                    return Quote(variable.VariableName) + "." + Quote(property.Property.Name);
                case DbExpressionKind.Equals:
                    return Binary(e, " = ");
                case DbExpressionKind.NotEquals:
                    return Binary(e, " <> ");
                case DbExpressionKind.GreaterThan:
                    return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals:
                    return Binary(e, " >= ");
                case DbExpressionKind.LessThan:
                    return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals:
                    return Binary(e, " <= ");
                case DbExpressionKind.And:
                    return Binary(e, " AND ");
                case DbExpressionKind.Or:
                    return Binary(e, " OR ");
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Scalar(((DbIsNullExpression)e).Argument) + " IS NULL)";
                default:
                    throw new NotSupportedException(e.ExpressionKind.ToString());
            }
        }

        string Binary(DbExpression e, string op)
        {
            DbBinaryExpression binary = (DbBinaryExpression)e;
            return "(" + Scalar(binary.Left) + op + Scalar(binary.Right) + ")";
        }

        static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }
}
