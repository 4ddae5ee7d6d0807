using Microsoft.Data.Sqlite;
using SidusisCoverage.ViewModel;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SidusisCoverage.Tests
{
    /// <summary>
    /// Files of a test in a folder of its own, and the databases the program opens.
    /// </summary>
    public static class TestData
    {
        public const string ReferenceHeader = "TERC,Gmina,SIMC,MIEJSCOWOSC,SYM_UL,ULICA,Nr porządkowy,Szerokość geograficzna,Długość geograficzna";

        /// <summary>Two communes; Izabelin 2 is given twice.</summary>
        public static readonly string[] Reference =
        {
            ReferenceHeader,
            "1432042,Izabelin,0005090,Izabelin B,11960,Kasztanowa,1,52.3,20.81",
            "1432042,Izabelin,0005090,Izabelin B,11960,Kasztanowa,2,52.301,20.811",
            "1432042,Izabelin,0005090,Izabelin B,11960,Kasztanowa,2,52.301,20.811",
            "1432053,Łomianki,0005121,Łomianki,02186,Warszawska,10,52.33,20.88",
            "1432053,Łomianki,0005121,Łomianki,02186,Warszawska,12,52.331,20.881",
        };

        /// <summary>Codes with their leading zeros dropped; ZAS3 names no reference address.</summary>
        public static readonly string[] Coverage =
        {
            "DANE_TYP,IDENTYFIKATOR,KOD_GMINY,MIEJSCOWOSC,KOD_MIEJSCOWOSC,ULICA,KOD_ULICA,NR_DOMU,SZEROKOSC,DLUGOSC,MEDIUM_TRANS,TECHNOLOGIA,DOWNLINK,UPLINK,RODZAJ_ZASIEGU,HURTOWA,DETALICZNA,OPERATOR",
            "ZS,ZAS1,1432042,Izabelin B,5090,Kasztanowa,11960,1,52.3,20.81,światłowodowe,FTTH,1000,300,rzeczywisty,NIE,TAK,BOK",
            "ZS,ZAS2,1432053,Łomianki,5121,Warszawska,2186,10,52.33,20.88,światłowodowe,FTTH,1000,300,rzeczywisty,NIE,TAK,BOK",
            "ZS,ZAS3,1432053,Łomianki,5121,Warszawska,2186,99,52.34,20.89,radiowe,LTE,100,10,teoretyczny,NIE,TAK,BOK",
        };

        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sidusis-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Write(string folder, string name, string[] lines)
        {
            string file = Path.Combine(folder, name);
            File.WriteAllLines(file, lines);
            return file;
        }

        /// <summary>The main window's model on a new database, as MainWindow opens it.</summary>
        public static MainModel MainModel(string folder)
        {
            var model = new MainModel { DatabaseFile = Path.Combine(folder, "SidusisCoverage.db") };
            model.ConfigurationRead();
            model.SidusisDictionaryLoad();
            return model;
        }

        /// <summary>A new SidusisCoverage2.db3 (the file the DatabaseFolder setting names).</summary>
        public static void NewSecondDatabase()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(Path.Combine(Environment.CurrentDirectory, ".\\SidusisCoverage2.db3"));
        }
    }
}
