using System;
using System.Data;
using System.Data.Common;

namespace GalviDex.Base
{
    /// <summary>
    /// A data set filled by its adapter; the rows land in the table named WTDataProvider.TABLE_NAME.
    /// </summary>
    public class WTDataSet : IDisposable
    {
        private readonly DbDataAdapter adapter;

        public WTDataSet(DbDataAdapter adapter)
        {
            this.adapter = adapter;
        }

        public DataSet DataSet { get; } = new DataSet();

        public DataTable DefaultTable { get { return DataSet.Tables[WTDataProvider.TABLE_NAME]; } }

        public void FillDataset(DbConnection conn)
        {
            adapter.SelectCommand.Connection = conn;
            adapter.Fill(DataSet, WTDataProvider.TABLE_NAME);
        }

        public void Dispose()
        {
            adapter.Dispose();
            DataSet.Dispose();
        }
    }
}
