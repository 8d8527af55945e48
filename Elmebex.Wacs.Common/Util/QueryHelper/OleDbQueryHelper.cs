using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Elmebex.Wacs.Common.Util.QueryHelper
{
    /// <summary>
    /// Positional OLE DB parameters, bound in the order they are added.
    /// </summary>
    public class OleDbParamList : List<OleDbParameter>
    {
        public new OleDbParameter Add(OleDbParameter parameter)
        {
            base.Add(parameter);
            return parameter;
        }
    }

    /// <summary>
    /// Runs queries over one OLE DB connection string; each call opens its own connection.
    /// </summary>
    public class OleDbQueryHelper
    {
        private readonly string _connectionString;

        public OleDbQueryHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The connection closes when the returned reader is disposed.
        /// </summary>
        public IDataReader ExecuteReader(string sql, OleDbParamList paramList)
        {
            var connection = new OleDbConnection(_connectionString);
            try
            {
                var command = new OleDbCommand(sql, connection);
                command.Parameters.AddRange(paramList.ToArray());
                connection.Open();
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public DataTable FillDataTable(string sql)
        {
            var table = new DataTable();
            using (var adapter = new OleDbDataAdapter(sql, _connectionString))
            {
                adapter.Fill(table);
            }
            return table;
        }
    }
}
