// Stand-in for an EF6 provider for PostgreSQL (none is served): a DbProviderServices over Npgsql that turns
// the command trees that Alranex_stageEntities hands it into PostgreSQL, and nothing beyond them.
// Its store types are SQL Server's, through the manifest of EF6's own SqlProviderServices.
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace Stubs
{
    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        /// <summary>
        /// The connection is never read and the token is always "2008"; the EF6 Npgsql provider
        /// instead takes its token from the PostgreSQL server version on the connection.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        /// <summary>
        /// The manifestToken argument is ignored here, while the EF6 Npgsql provider builds its
        /// manifest from the token it is given.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest("2008");
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            foreach (var parameter in commandTree.Parameters)
            {
                command.Parameters.Add(new NpgsqlParameter(parameter.Key, DbTypeOf(parameter.Value)));
            }
            command.CommandText = new SqlWriter(command).Write(commandTree);
            return CreateCommandDefinition(command);
        }

        internal static DbType DbTypeOf(TypeUsage type)
        {
            return (DbType)Enum.Parse(typeof(DbType), ((PrimitiveType)type.EdmType).PrimitiveTypeKind.ToString());
        }

        private class SqlWriter
        {
            private readonly NpgsqlCommand command;

            public SqlWriter(NpgsqlCommand command)
            {
                this.command = command;
            }

            public string Write(DbCommandTree tree)
            {
                var query = tree as DbQueryCommandTree;
                if (query != null)
                {
                    return Sql(query.Query);
                }
                var function = tree as DbFunctionCommandTree;
                if (function != null)
                {
                    var name = function.EdmFunction.StoreFunctionNameAttribute ?? function.EdmFunction.Name;
                    return "SELECT * FROM " + Quote(name) + "(" + string.Join(", ", function.EdmFunction.Parameters.Select(p => "@" + p.Name)) + ")";
                }
                var insert = tree as DbInsertCommandTree;
                if (insert != null)
                {
                    var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                    var sql = "INSERT INTO " + Table(insert.Target.Expression) + " AS " + Quote(insert.Target.VariableName) + " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name)))
                        + ") VALUES (" + string.Join(", ", clauses.Select(c => Sql(c.Value))) + ")";
                    var returning = insert.Returning as DbNewInstanceExpression;
                    return returning == null ? sql : sql + " RETURNING " + Columns(returning);
                }
                // Update and delete trees, among others, end here in NotSupportedException; the
                // EF6 Npgsql provider writes UPDATE and DELETE statements for them.
                throw new NotSupportedException(tree.ToString());
            }

            private string Sql(DbExpression e)
            {
                switch (e.ExpressionKind)
                {
                    case DbExpressionKind.Scan:
                        return "SELECT * FROM " + Table(e);
                    case DbExpressionKind.Filter:
                        var filter = (DbFilterExpression)e;
                        return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                    case DbExpressionKind.Project:
                        var project = (DbProjectExpression)e;
                        return "SELECT " + Columns((DbNewInstanceExpression)project.Projection) + " FROM " + From(project.Input);
                    case DbExpressionKind.Limit:
                        var limit = (DbLimitExpression)e;
                        return "SELECT * FROM (" + Sql(limit.Argument) + ") AS \"Limit\" LIMIT " + Sql(limit.Limit);
                    case DbExpressionKind.NewInstance:
                        // a collection of one row, as EF writes the single-row table of a query with no FROM
                        return "SELECT " + Sql(((DbNewInstanceExpression)e).Arguments.Single()) + " AS \"X\"";
                    case DbExpressionKind.IsEmpty:
                        return "(NOT EXISTS (" + Sql(((DbIsEmptyExpression)e).Argument) + "))";
                    case DbExpressionKind.Case:
                        var caseExpression = (DbCaseExpression)e;
                        return "CASE" + string.Concat(caseExpression.When.Select((w, i) => " WHEN " + Sql(w) + " THEN " + Sql(caseExpression.Then[i])))
                            + " ELSE " + Sql(caseExpression.Else) + " END";
                    case DbExpressionKind.Property:
                        var property = (DbPropertyExpression)e;
                        return Quote(((DbVariableReferenceExpression)property.Instance).VariableName) + "." + Quote(property.Property.Name);
                    case DbExpressionKind.Equals:
                        var comparison = (DbComparisonExpression)e;
                        return "(" + Sql(comparison.Left) + " = " + Sql(comparison.Right) + ")";
                    case DbExpressionKind.And:
                        var and = (DbAndExpression)e;
                        return "(" + Sql(and.Left) + " AND " + Sql(and.Right) + ")";
                    case DbExpressionKind.Or:
                        var or = (DbOrExpression)e;
                        return "(" + Sql(or.Left) + " OR " + Sql(or.Right) + ")";
                    case DbExpressionKind.Not:
                        return "(NOT " + Sql(((DbNotExpression)e).Argument) + ")";
                    case DbExpressionKind.IsNull:
                        return "(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)";
                    case DbExpressionKind.ParameterReference:
                        return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                    case DbExpressionKind.Null:
                        return "NULL";
                    case DbExpressionKind.Constant:
                        var name = "p" + command.Parameters.Count;
                        command.Parameters.Add(new NpgsqlParameter(name, DbTypeOf(e.ResultType)) { Value = ((DbConstantExpression)e).Value });
                        return "@" + name;
                }
                throw new NotSupportedException(e.ExpressionKind.ToString());
            }

            private string From(DbExpressionBinding binding)
            {
                return "(" + Sql(binding.Expression) + ") AS " + Quote(binding.VariableName);
            }

            private string Columns(DbNewInstanceExpression row)
            {
                var names = ((RowType)row.ResultType.EdmType).Properties.Select(p => p.Name).ToList();
                return string.Join(", ", row.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(names[i])));
            }

            private static string Table(DbExpression scan)
            {
                var set = ((DbScanExpression)scan).Target;
                return Quote(set.Table ?? set.Name);
            }

            private static string Quote(string name)
            {
                return "\"" + name.Replace("\"", "\"\"") + "\"";
            }
        }
    }
}
