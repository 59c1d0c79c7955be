/*
 * Loads level settings from an .xlsx workbook. ReadExcel opens the file, reads the whole workbook
 * into a DataSet and returns the rows of the chosen sheet along with its column and row counts.
 * ReadGoodsExcel skips the header row and empty rows and turns each remaining row into a Goods by
 * fixed column positions. Data is a ScriptableObject that can hold the resulting array.
 */
using System.Collections.Generic;
using System.IO;
using System;
using Excel;
using System.Data;
using UnityEngine;

[Serializable]
public class Data : ScriptableObject
{
    public Goods[] goods;
}

public static class ExcelRead
{

    /// <summary>
    /// index is the zero-based position of the sheet among the workbook's DataSet tables.
    /// </summary>
    public static Goods[] ReadGoodsExcel(string filePath, int index)
    {
        List<Goods> goods = new List<Goods>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum, index);
        // Row 0 is the header, so data starts at row 1.
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                Goods good = new Goods();
                // TryParse sets the field to 0 when a cell is blank or not a number, and uint
                // fields also get 0 for negative values; float cells are parsed with the current
                // culture's decimal separator.
                uint.TryParse(collect[i][0].ToString(),out  good.LevelID);
                float.TryParse(collect[i][1].ToString(), out good.ThroughTime);
                float.TryParse(collect[i][2].ToString(), out good.InstanceCarTime);
                float.TryParse(collect[i][3].ToString(), out good.ViolationSprobaBilityLeft);
                float.TryParse(collect[i][4].ToString(), out good.OfficialProbabilityLeft);
                uint.TryParse(collect[i][5].ToString(), out good.CarIndex);
                uint.TryParse(collect[i][6].ToString(), out good.DownTime);

                uint.TryParse(collect[i][7].ToString(), out good.Element0);
                uint.TryParse(collect[i][8].ToString(), out good.Element1);
                uint.TryParse(collect[i][9].ToString(), out good.Element2);
                float.TryParse(collect[i][10].ToString(), out good.ClickOneProbability);

                float.TryParse(collect[i][11].ToString(), out good.ClickTwoProbability);
                float.TryParse(collect[i][12].ToString(), out good.ClickThreeProbability);
                float.TryParse(collect[i][13].ToString(), out good.ClickFourProbability);




               
                float.TryParse(collect[i][14].ToString(), out good.ClickFiveProbability);
                float.TryParse(collect[i][15].ToString(), out good.DragSixProbability);

                float.TryParse(collect[i][16].ToString(), out good.DragSevenProbability);


                float.TryParse(collect[i][17].ToString(), out good.X1);
                float.TryParse(collect[i][18].ToString(), out good.X2);

                uint.TryParse(collect[i][19].ToString(), out good.CloseOrOpen);
                uint.TryParse(collect[i][20].ToString(), out good.LevelEffectID);
                uint.TryParse(collect[i][21].ToString(), out good.IsOpenBoss);
                float.TryParse(collect[i][22].ToString(), out good.BossDownTime);
                uint.TryParse(collect[i][23].ToString(), out good.BossIsClose);

                
                uint.TryParse(collect[i][24].ToString(), out good.CreateCarTime);
                float.TryParse(collect[i][25].ToString(), out good.CreateCarInterval);
                float.TryParse(collect[i][26].ToString(), out good.CreateCarChance);


                uint.TryParse(collect[i][27].ToString(), out good.boss1ID);
                uint.TryParse(collect[i][28].ToString(), out good.boss2ID);
                uint.TryParse(collect[i][29].ToString(), out good.boss3ID);
                // Each row needs at least 31 columns; indexing past the last column throws.
                uint.TryParse(collect[i][30].ToString(), out good.BossCarClickIndex);
                goods.Add(good);
            }
        }
        return goods.ToArray();
    }
    /// <summary>
    /// A row counts as empty only when every cell is DBNull; one filled cell keeps it.
    /// </summary>
    static bool IsEmptyRow(DataRow row, int columnNum)
    {
        for (int j = 0; j < columnNum; j++)
        {
            if (!row.IsNull(j))
                return false;
        }
        return true;
    }

    /// <summary>
    /// CreateOpenXmlReader reads only the .xlsx format. The reader and stream are closed before
    /// returning, and the rows live on in the DataSet. FileShare.Read lets other readers open the
    /// file meanwhile; a missing file or an out-of-range sheet index throws.
    /// </summary>
    static DataRowCollection ReadExcel(string filePath, ref int columnNum, ref int rowNum,int index)
    {
        FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
   
        IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
     

        DataSet result = excelReader.AsDataSet();
        excelReader.Dispose();
        stream.Close();

 
        columnNum = result.Tables[index].Columns.Count;
        rowNum = result.Tables[index].Rows.Count;
        return result.Tables[index].Rows;
    }

}
