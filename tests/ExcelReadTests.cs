/*
 * Pins down how ExcelRead.ReadGoodsExcel turns a sheet into Goods rows, using two workbooks: the
 * project's levels.xlsx, found by walking up from the test binaries, and a small rules.xlsx beside
 * them whose rows isolate header skipping, blank-row dropping, the fallback for a bad cell and
 * sheet choice by index.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class ExcelReadTests
    {
        static readonly string Rules = Path.Combine(AppContext.BaseDirectory, "data", "rules.xlsx");

        /// <summary>
        /// Climbs from the output folder one parent at a time until Game.csproj is there, so the
        /// project's own levels.xlsx is read; TrimEnd is needed because GetDirectoryName of a path
        /// ending in a separator returns that same folder.
        /// </summary>
        static string LevelsPath()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.csproj")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(dir, "data", "levels.xlsx");
        }

        // ExcelRead.ReadGoodsExcel(path, sheet) reads data/levels.xlsx: header row
        // skipped, blank rows dropped, 31 columns into Goods; a bad cell reads as 0.
        [Fact]
        public void LevelSheetReadsIntoGoods()
        {
            Goods[] goods = ExcelRead.ReadGoodsExcel(LevelsPath(), 0);
            Assert.Equal(8, goods.Length);
            Assert.Equal(1u, goods[0].LevelID);
            Assert.Equal(1u, goods[1].IsOpenBoss);
            Assert.Equal(0.5f, goods[3].DragSixProbability);
            Assert.Equal(8u, goods[7].LevelID);
            Assert.Equal(3u, goods[7].BossCarClickIndex);
        }

        [Fact]
        public void HeaderRowIsSkipped()
        {
            Assert.Equal(1u, ExcelRead.ReadGoodsExcel(Rules, 0)[0].LevelID);
        }

        [Fact]
        public void BlankRowIsDropped()
        {
            Goods[] goods = ExcelRead.ReadGoodsExcel(Rules, 0);
            Assert.Equal(2, goods.Length);
            Assert.Equal(2u, goods[1].LevelID);
        }

        [Fact]
        public void BadCellReadsAsZero()
        {
            Goods[] goods = ExcelRead.ReadGoodsExcel(Rules, 0);
            Assert.Equal(60u, goods[0].DownTime);
            // Row 2's DownTime cell does not parse, so it comes back 0 while the rest of the read
            // goes on.
            Assert.Equal(0u, goods[1].DownTime);
        }

        [Fact]
        public void SheetIndexChoosesSheet()
        {
            Goods[] goods = ExcelRead.ReadGoodsExcel(Rules, 1);
            Assert.Equal(9u, goods[0].LevelID);
            Assert.Equal(30u, goods[0].DownTime);
        }
    }
}
