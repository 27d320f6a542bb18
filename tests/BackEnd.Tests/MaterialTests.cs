/*
 * Checks the material back end against a new database file built by CreateWithBrine. That helper
 * seeds Density (1) and Appearance (65), then saves material 7 with common, server, built-in,
 * custom and composition properties. The tests read tables back directly and also go through
 * NetHelper's local query, MaterialLocalServerInfo on a raw connection, and MaterialValidator. The
 * material saves pass plant ID 0. MixtureDataSaver and the string tables are tried without any
 * database.
 */
using System;
using System.Data;
using System.IO;
using BelneLia.BatchPlus.Example;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus.Material.Query;
using Xunit;

namespace BelneLia.BatchPlus.Tests
{
    public class MaterialTests
    {
        /// <summary>
        /// Every Save and OpenHelper call in this class goes to the temporary material database.
        /// </summary>
        private const NetHelper.EBPDATABASESELECTOR MATERIAL = NetHelper.EBPDATABASESELECTOR.E_TEMPMATERIALDATABASE;
        private static readonly DateTime Timestamp = new DateTime(2026, 1, 2, 3, 4, 5);

        /// <summary>
        /// Saved under property 1000, but the stored rows carry the definition's own ID 5001 with
        /// rule 2 and value "B". The choices vary per call so that a save can match the stored
        /// definition or differ from it.
        /// </summary>
        private static CustomProperty Grade(params string[] strChoices)
        {
            CustomProperty grade = new CustomProperty();
            grade.nPropertyID = 5001;
            grade.strPropertyName = "Grade";
            grade.strChoices = strChoices;
            grade.nValidationRule = 2;
            grade.objPropertyValue = "B";
            return grade;
        }

        /// <summary>
        /// Saves material 7 "Brine" with a property for every property set.
        /// </summary>
        private static string CreateWithBrine()
        {
            string strPath = TestDatabase.Create();
            TestDatabase.Execute(strPath, "INSERT INTO MaterialProperty (MaterialPropertyID, PropertyName) VALUES (1, 'Density')");
            TestDatabase.Execute(strPath, "INSERT INTO MaterialProperty (MaterialPropertyID, PropertyName) VALUES (65, 'Appearance')");
            // The four arrays are index-aligned. Component 2 is gas, 0.25 kg. Component 3 is
            // solid, 0.75 with an empty unit, which is expected back as DBNull.
            MaterialMixtureInfo mixture = new MaterialMixtureInfo();
            mixture.nChildComponentIDs = new int[] { 2, 3 };
            mixture.ePhases = new ECOMPONENTPHASE[] { ECOMPONENTPHASE.COMPONENTPHASE_GAS, ECOMPONENTPHASE.COMPONENTPHASE_SOLID };
            mixture.nAmounts = new double[] { 0.25, 0.75 };
            mixture.strAmountUOMs = new string[] { "kg", "" };
            // The IDs follow MaterialPropertyConst: 903 alias, 914 safety note, 923 and 924 server
            // ID and name, 921 timestamp, 922 composition.
            TestDatabase.Save(strPath, MATERIAL, 0, 7, "Brine", "Bank1",
                new Property(903, "Salt water"), new Property(914, "Corrosive"),
                new Property(923, 42), new Property(924, "BRINE-S"), new Property(921, Timestamp),
                new Property(1, 1.2, null, "kg/l"), new Property(65, "clear"),
                new Property(1000, Grade("A", "B")), new Property(922, mixture));
            return strPath;
        }

        [Fact]
        public void SaveComponentStoresEveryPropertySet()
        {
            string strPath = CreateWithBrine();

            Assert.Equal(new object[] { 7, "Brine", "Salt water", "Corrosive" },
                TestDatabase.Query(strPath, "SELECT MaterialID, MaterialName, Alias, SafetyNote FROM ActualMaterialCommon")[0].ItemArray);
            // No server name is given, and the expected row shows "Customer" there beside the data
            // bank passed to Save.
            Assert.Equal(new object[] { 7, 42, "BRINE-S", "Customer", "Bank1", Timestamp },
                TestDatabase.Query(strPath, "SELECT * FROM MaterialServerInfo")[0].ItemArray);
            DataRowCollection properties = TestDatabase.Query(strPath,
                "SELECT MaterialPropertyID, DoubleValue, TextValue, ValueUOM FROM ActualMaterialProperty WHERE MaterialID = 7 ORDER BY MaterialPropertyID");
            // The three rows are 1, 65 and 5001. The Appearance row in the middle is not checked.
            Assert.Equal(3, properties.Count);
            Assert.Equal(new object[] { 1, 1.2, DBNull.Value, "kg/l" }, properties[0].ItemArray);
            Assert.Equal(new object[] { 5001, DBNull.Value, "B", DBNull.Value }, properties[2].ItemArray);
            Assert.Equal(new object[] { 5001, "Grade", 2 }, TestDatabase.Query(strPath, "SELECT * FROM CustomMaterialProperty")[0].ItemArray);
            DataRowCollection choices = TestDatabase.Query(strPath, "SELECT * FROM CustomMaterialPropertyDropDown");
            Assert.Equal(new object[] { 5001, "A" }, choices[0].ItemArray);
            Assert.Equal(new object[] { 5001, "B" }, choices[1].ItemArray);
            DataRowCollection composition = TestDatabase.Query(strPath,
                "SELECT ComponentID, Phase, Amount, AmountUOM FROM MaterialComposition WHERE MaterialID = 7 ORDER BY ComponentID");
            // The phase enum is expected back as text, "Gas" and "Solid".
            Assert.Equal(new object[] { 2, "Gas", 0.25, "kg" }, composition[0].ItemArray);
            Assert.Equal(new object[] { 3, "Solid", 0.75, DBNull.Value }, composition[1].ItemArray);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DeleteComponentIsCommittedOrRolledBack(bool bCommit)
        {
            string strPath = CreateWithBrine();
            NetHelper helper = TestDatabase.OpenHelper(MATERIAL, strPath);
            helper.DeleteComponent(7);
            // Commit writes the delete to the file, while RollBack is expected to leave every row
            // of material 7 in place.
            if (bCommit)
            {
                helper.UpdateBpDatabase();
            }
            else
            {
                helper.RollBack();
            }
            helper.CloseBpDatabase();

            foreach (string strTable in new string[] { "ActualMaterialCommon", "ActualMaterialProperty", "MaterialComposition" })
            {
                // Holds in both cases: with a commit the count is 0 and true equals true, after a
                // rollback rows remain and false equals false.
                Assert.Equal(bCommit, 0 == TestDatabase.Query(strPath, "SELECT * FROM " + strTable + " WHERE MaterialID = 7").Count);
            }
            // The server table holds only Brine, so the whole table is counted.
            Assert.Equal(bCommit, 0 == TestDatabase.Query(strPath, "SELECT * FROM MaterialServerInfo").Count);
        }

        [Fact]
        public void LocalQueryReadsTheSavedMaterial()
        {
            string strPath = CreateWithBrine();
            NetHelper helper = TestDatabase.OpenHelper(MATERIAL, strPath);
            IMaterialLocalQuery query = ((MaterialDatabaseManager)helper.GetDatabaseMgr()).GetLocalQuery();

            int[] nIds;
            string[] strNames;
            Assert.True(query.GetLocalMaterials(out nIds, out strNames));
            Assert.Equal(new int[] { 7 }, nIds);
            Assert.Equal(new string[] { "Brine" }, strNames);
            Assert.Equal(7, query.GetMaterialID("Brine"));
            Assert.Equal(-1, query.GetMaterialID("Oil"));
            Assert.True(query.IsMaterialNameExisting("Brine"));
            // ID 7 is already taken, so it is reported as duplicated.
            Assert.True(query.IsIdDuplicated(7));

            string strExtraInfo;
            Assert.True(query.LoadExtraInfo(7, out strExtraInfo));
            // Density 1.2 is expected as "1.20 kg/l", followed by the Appearance text.
            Assert.Equal("1.20 kg/l; clear", strExtraInfo);

            CustomProperty grade;
            Assert.True(query.GetCustomProperty("Grade", out grade));
            Assert.Equal(5001, grade.nPropertyID);
            Assert.Equal(new string[] { "A", "B" }, grade.strChoices);
            int nGradeID;
            // Checks that a name can be turned into an ID and that ID then found again.
            Assert.True(query.GetCustomPropertyIdByName("Grade", out nGradeID));
            Assert.True(query.IsCustomPropertyExisting(nGradeID));
            string strPropertyName;
            Assert.True(query.GetMaterialPropertyName(1, out strPropertyName));
            Assert.Equal("Density", strPropertyName);

            int[] nServerIDs;
            DateTime[] timestamps;
            string[] strDataBanks;
            Assert.True(query.LoadUpdateInfo(out nIds, out strNames, out timestamps, out nServerIDs, out strDataBanks));
            Assert.Equal(new object[] { 7, "Brine", Timestamp, 42, "Bank1" }, new object[] { nIds[0], strNames[0], timestamps[0], nServerIDs[0], strDataBanks[0] });
            Assert.Equal(1, query.GetLocalUpdateCount());
            DateTime timestamp;
            // The timestamp is looked up by the server ID 42, not by the local ID 7.
            Assert.True(query.GetLocalTimestamp(42, out timestamp));
            Assert.Equal(Timestamp, timestamp);

            int nLocalID;
            string strLocalName;
            Assert.True(query.IsMaterialImported(42));
            Assert.True(query.IsMaterialImported(42, out nLocalID, out strLocalName));
            Assert.Equal(7, nLocalID);
            Assert.Equal("Brine", strLocalName);
            Assert.False(query.IsMaterialImported(43, out nLocalID, out strLocalName));
            helper.CloseBpDatabase();
        }

        [Fact]
        public void LocalServerInfoReadsTheImport()
        {
            string strPath = CreateWithBrine();
            // MaterialLocalServerInfo works on a plain connection opened by the test and disposed
            // when the using block ends, with no NetHelper involved.
            using (System.Data.OleDb.OleDbConnection connection = TestDatabase.Open(strPath))
            {
                MaterialLocalServerInfo info = new MaterialLocalServerInfo(connection);
                int[] nIds, nServerIDs;
                string[] strNames, strDataBanks;
                DateTime[] timestamps;
                Assert.Equal(1, info.LoadLocalInfo(out nIds, out strNames, out timestamps, out nServerIDs, out strDataBanks));
                Assert.Equal(new object[] { 7, "Brine", Timestamp, 42, "Bank1" }, new object[] { nIds[0], strNames[0], timestamps[0], nServerIDs[0], strDataBanks[0] });

                DateTime timestamp;
                // The lookup works by server name ("BRINE-S") and also by server ID (42).
                Assert.True(info.FindLocalInfo("BRINE-S", out timestamp));
                Assert.Equal(Timestamp, timestamp);
                Assert.True(info.FindLocalInfo(42, out timestamp));
                Assert.Equal(Timestamp, timestamp);
                Assert.False(info.FindLocalInfo("OIL-S", out timestamp));
                Assert.Equal(1, info.GetLocalUpdateCount());

                int nLocalID;
                string strLocalName;
                Assert.True(info.IsImported(42, out nLocalID, out strLocalName));
                Assert.Equal("Brine", strLocalName);
                Assert.False(info.IsImported(43, out nLocalID, out strLocalName));
            }
        }

        [Fact]
        public void ValidatorFindsSavedMaterial()
        {
            // The validator is built from the database path alone.
            MaterialValidator validator = new MaterialValidator(CreateWithBrine());

            Assert.Equal(7, validator.GetComponentID("Brine"));
            Assert.Equal(-1, validator.GetComponentID("Oil"));
            Assert.True(validator.IsComponentExisting("Brine"));
            Assert.False(validator.IsComponentExisting("Oil"));
            Assert.True(validator.IsIdOccupied(7));
            Assert.False(validator.IsIdOccupied(8));
        }

        [Fact]
        public void MixtureDataSaverHandsOnNewIdsAndNames()
        {
            // MixtureDataSaver is static and keyed by the first argument. After ClearData, the
            // same key is expected to give -1, null and false.
            MixtureDataSaver.SaveNewData(70001, 12, "Brine 2", true);
            int nNewID;
            string strNewName;
            bool bIsReplace;
            MixtureDataSaver.LoadNewData(70001, out nNewID, out strNewName, out bIsReplace);
            Assert.Equal(new object[] { 12, "Brine 2", true }, new object[] { nNewID, strNewName, bIsReplace });

            MixtureDataSaver.ClearData();
            MixtureDataSaver.LoadNewData(70001, out nNewID, out strNewName, out bIsReplace);
            Assert.Equal(new object[] { -1, null, false }, new object[] { nNewID, strNewName, bIsReplace });
        }

        [Fact]
        public void StringTablesNameTheColumns()
        {
            // 903 has a column name. 922, the composition, has none, just as 443 (the equipment
            // pool) has none in the equipment table.
            Assert.Equal("Alias", MaterialPropertyStringTable.GetMaterialPropertyName(903));
            Assert.Null(MaterialPropertyStringTable.GetMaterialPropertyName(922));
            Assert.Equal("BPTag", Equipment.Modification.EquipCommonPropertyStringTable.GetPropertyName(427));
            Assert.Null(Equipment.Modification.EquipCommonPropertyStringTable.GetPropertyName(443));
        }

        [Fact]
        public void BuiltInPropertyMissingFromProjectThrows()
        {
            string strPath = CreateWithBrine();

            Exception exception = Assert.Throws<Exception>(() =>
                TestDatabase.Save(strPath, MATERIAL, 0, 8, "Oil", "Bank1", new Property(2, 3.5)));
            Assert.Equal("Undifined property ID: 2 for material Oil is not in the project.", exception.Message);
            Assert.Empty(TestDatabase.Query(strPath, "SELECT * FROM ActualMaterialCommon WHERE MaterialID = 8"));
        }

        [Fact]
        public void CustomPropertyIsReusedOrStoredUnderANewName()
        {
            string strPath = CreateWithBrine();

            // Oil's Grade matches the stored definition and reuses 5001. Tar's adds a third
            // choice, so it is expected to be stored as "Grade(1)" under another ID.
            TestDatabase.Save(strPath, MATERIAL, 0, 8, "Oil", "Bank1", new Property(1000, Grade("A", "B")));
            TestDatabase.Save(strPath, MATERIAL, 0, 9, "Tar", "Bank1", new Property(1000, Grade("A", "B", "C")));

            DataRowCollection definitions = TestDatabase.Query(strPath, "SELECT * FROM CustomMaterialProperty ORDER BY PropertyName");
            Assert.Equal(2, definitions.Count);
            Assert.Equal("Grade(1)", definitions[1]["PropertyName"]);
            Assert.NotEqual(5001, definitions[1]["MaterialPropertyID"]);
            Assert.Equal(5001, TestDatabase.Query(strPath, "SELECT MaterialPropertyID FROM ActualMaterialProperty WHERE MaterialID = 8")[0][0]);
            Assert.Equal(definitions[1]["MaterialPropertyID"],
                TestDatabase.Query(strPath, "SELECT MaterialPropertyID FROM ActualMaterialProperty WHERE MaterialID = 9")[0][0]);
            // Uses the "?" parameter form to count the three choices stored for the new
            // definition.
            Assert.Equal(3, TestDatabase.Query(strPath, "SELECT * FROM CustomMaterialPropertyDropDown WHERE MaterialPropertyID = ?",
                definitions[1]["MaterialPropertyID"]).Count);
        }

        [Fact]
        public void CompositionWithArraysOfOtherLengthsThrows()
        {
            MaterialMixtureInfo mixture = new MaterialMixtureInfo();
            mixture.nChildComponentIDs = new int[] { 2, 3 };
            // Only one phase for two components, and this length mismatch is expected to throw.
            mixture.ePhases = new ECOMPONENTPHASE[] { ECOMPONENTPHASE.COMPONENTPHASE_GAS };
            mixture.nAmounts = new double[] { 0.25, 0.75 };
            mixture.strAmountUOMs = new string[] { "kg", "kg" };

            Exception exception = Assert.Throws<Exception>(() =>
                TestDatabase.Save(TestDatabase.Create(), MATERIAL, 0, 8, "Oil", "Bank1", new Property(922, mixture)));
            Assert.Equal("Error mixture info is provided.", exception.Message);
        }

        [Fact]
        public void OpenBpDatabaseOnMissingFileReturnsFalse()
        {
            NetHelper helper = new NetHelper(MATERIAL);
            // The folder is a fresh random name that does not exist, so the file cannot be opened.
            helper.SetDestDatabase(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "missing.mdb"));

            Assert.False(helper.OpenBpDatabase());
        }
    }
}
