// Stand-in for the old ExcelDataReader 2.x API (namespace Excel) that ExcelRead.cs uses; the
// parsing is handed on to the ExcelDataReader 3.6.0 package, and AsDataSet is filled here.
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Excel
{
    public interface IExcelDataReader : IDisposable
    {
        DataSet AsDataSet();
    }

    public static class ExcelReaderFactory
    {
        public static IExcelDataReader CreateOpenXmlReader(Stream stream)
        {
            // ExcelDataReader 3.x asks for code page 1252 up front, which .NET only has once registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return new OpenXmlReader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream));
        }
    }

    class OpenXmlReader : IExcelDataReader
    {
        ExcelDataReader.IExcelDataReader reader;

        public OpenXmlReader(ExcelDataReader.IExcelDataReader reader)
        {
            this.reader = reader;
        }

        /// <summary>
        /// One table per sheet, as wide as its widest row; empty cells are DBNull.
        /// </summary>
        public DataSet AsDataSet()
        {
            DataSet result = new DataSet();
            do
            {
                DataTable table = new DataTable(reader.Name);
                while (reader.Read())
                {
                    while (table.Columns.Count < reader.FieldCount)
                    {
                        table.Columns.Add(null, typeof(object));
                    }
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[i] = reader.GetValue(i) ?? DBNull.Value;
                    }
                    table.Rows.Add(row);
                }
                result.Tables.Add(table);
            }
            while (reader.NextResult());
            return result;
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
