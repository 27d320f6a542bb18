/*
 * Checks the equipment back end against a new database file for each test. The tests seed lookup
 * rows with TestDatabase.Execute, save equipment through TestDatabase.Save, and then read tables
 * with TestDatabase.Query or through the local query that NetHelper's database manager returns.
 * CreateWithPlant builds the base fixture: property and class lookups, one plant, and empty pool
 * and association managers. CreateWithReactors adds two saved reactors on top of it. Each test
 * passes the path from its fixture on to every later call, so no database is shared between tests.
 */
using System;
using System.Data;
using System.Data.OleDb;
using BelneLia.BatchPlus.Equipment;
using BelneLia.BatchPlus.Equipment.Modification;
using BelneLia.BatchPlus.Equipment.Query;
using BelneLia.BatchPlus.Example;
using BelneLia.BatchPlus.Interfaces;
using Xunit;

namespace BelneLia.BatchPlus.Tests
{
    /// <summary>
    /// ChildInfoManager is shared by the process, so these tests run one after another.
    /// </summary>
    public class EquipmentTests
    {
        /// <summary>
        /// Every Save and OpenHelper call in this class goes to the temporary equipment database.
        /// </summary>
        private const NetHelper.EBPDATABASESELECTOR EQUIPMENT = NetHelper.EBPDATABASESELECTOR.E_TEMPEQUIPMENTDATABASE;
        /// <summary>
        /// A single value that is saved as the import timestamp and also expected back from
        /// EquipmentServerInfo and LoadUpdateInfo.
        /// </summary>
        private static readonly DateTime Timestamp = new DateTime(2026, 1, 2, 3, 4, 5);

        /// <summary>
        /// A custom property with two choices and validation rule 1. The save test expects it as
        /// the row (6001, "Lining", 1), two drop-down rows, and "Glass" in the last column of
        /// ActualEquipmentProperty.
        /// </summary>
        private static CustomProperty Lining()
        {
            CustomProperty lining = new CustomProperty();
            lining.nPropertyID = 6001;
            lining.strPropertyName = "Lining";
            lining.strChoices = new string[] { "Glass", "Steel" };
            lining.nValidationRule = 1;
            lining.objPropertyValue = "Glass";
            return lining;
        }

        /// <summary>
        /// Seeds property 1 "Volume", property 65 "Note" and built-in class 5 "Reactor". It adds
        /// the plant through FacilityModification on a connection that is disposed before the
        /// managers are cleared, and hands back the plant ID and the database path.
        /// </summary>
        private static string CreateWithPlant(out int nPlantID)
        {
            string strPath = TestDatabase.Create();
            TestDatabase.Execute(strPath, "INSERT INTO EquipmentProperty (EquipmentPropertyID, PropertyName) VALUES (1, 'Volume')");
            TestDatabase.Execute(strPath, "INSERT INTO EquipmentProperty (EquipmentPropertyID, PropertyName) VALUES (65, 'Note')");
            TestDatabase.Execute(strPath, "INSERT INTO EquipmentClass (EquipmentClassID, ClassName) VALUES (5, 'Reactor')");
            using (OleDbConnection connection = TestDatabase.Open(strPath))
            {
                nPlantID = new FacilityModification(connection).AddFacility("North plant");
            }
            // The pool and association managers are process-wide, so child info saved by an
            // earlier test would otherwise still be there for the next Save.
            ChildInfoManager.GetPoolManager().ClearData();
            ChildInfoManager.GetAssociationManager().ClearData();
            return strPath;
        }

        /// <summary>
        /// Saves equipment 21 "Reactor R1" with a property for every property set, and equipment
        /// 22 "Reactor R2" with its whole server info.
        /// </summary>
        private static string CreateWithReactors(out int nPlantID)
        {
            string strPath = CreateWithPlant(out nPlantID);
            // Records child 31 under key 901 for equipment 21. Property(443, {901}) below refers
            // to that key, and the test expects the EquipmentPool row (21, 31). Key 902, child 32
            // and property 445 lead in the same way to the AssociatedEquipment row (21, 32).
            ChildInfoManager.GetPoolManager().SaveChildInfo(21, 901, 31, "Pump P1", false);
            ChildInfoManager.GetAssociationManager().SaveChildInfo(21, 902, 32, "Tank T1", false);
            // Property 428 becomes Manufacturer and 422 the class ID 5. Properties 449, 450 and
            // 451 become the server ID, name and timestamp. No server name is given, and the
            // expected EquipmentServerInfo row shows "Customer" there with "Bank1" as data bank.
            TestDatabase.Save(strPath, EQUIPMENT, nPlantID, 21, "Reactor R1", "Bank1",
                new Property(428, "Acme"), new Property(422, 5),
                new Property(449, 4711), new Property(450, "R-100"), new Property(451, Timestamp),
                new Property(1, 2.5, null, "m3"), new Property(65, "spare"), new Property(6001, Lining()),
                new Property(443, new int[] { 901 }), new Property(445, new int[] { 902 }));

            // R2 carries its server info as one ServerInfoData under 448 rather than as separate
            // properties. Its data bank argument is null, so the expected row takes Server1 and
            // Bank2 from the struct.
            ServerInfoData serverInfo = new ServerInfoData();
            serverInfo.nServerEquipmentID = 4712;
            serverInfo.strNameOnServer = "R-200";
            serverInfo.strServerName = "Server1";
            serverInfo.strDataBankName = "Bank2";
            serverInfo.timestamp = Timestamp;
            // The empty Note text is expected back as a row for property 65 with all three value
            // columns DBNull.
            TestDatabase.Save(strPath, EQUIPMENT, nPlantID, 22, "Reactor R2", null, new Property(448, serverInfo), new Property(65, ""));
            return strPath;
        }

        [Fact]
        public void SaveComponentStoresEveryPropertySet()
        {
            int nPlantID;
            string strPath = CreateWithReactors(out nPlantID);

            Assert.Equal(new object[] { 21, 5, nPlantID, "Reactor R1", "Acme" }, TestDatabase.Query(strPath,
                "SELECT ActualEquipmentID, EquipmentClassID, PlantID, BPTag, Manufacturer FROM ActualEquipmentCommon WHERE ActualEquipmentID = 21")[0].ItemArray);
            DataRowCollection serverInfo = TestDatabase.Query(strPath, "SELECT * FROM EquipmentServerInfo ORDER BY BatchPlusEquipmentID");
            Assert.Equal(new object[] { 21, 4711, "R-100", "Customer", "Bank1", Timestamp }, serverInfo[0].ItemArray);
            Assert.Equal(new object[] { 22, 4712, "R-200", "Server1", "Bank2", Timestamp }, serverInfo[1].ItemArray);
            // Ordering by property and then by equipment gives four rows: (21, 1), (21, 65), (22,
            // 65), (21, 6001). Properties 422, 428, 443, 445 and 448 to 451 add no rows here.
            DataRowCollection properties = TestDatabase.Query(strPath, "SELECT * FROM ActualEquipmentProperty ORDER BY EquipmentPropertyID, ActualEquipmentID");
            Assert.Equal(4, properties.Count);
            // The row copies the property name and holds the number, then the unit, then a null
            // text value; the custom row below is the reverse, with only text.
            Assert.Equal(new object[] { 21, 1, "Volume", 2.5, "m3", DBNull.Value }, properties[0].ItemArray);
            Assert.Equal(new object[] { 22, 65, "Note", DBNull.Value, DBNull.Value, DBNull.Value }, properties[2].ItemArray);
            Assert.Equal(new object[] { 21, 6001, "Lining", DBNull.Value, DBNull.Value, "Glass" }, properties[3].ItemArray);
            Assert.Equal(new object[] { 6001, "Lining", 1 }, TestDatabase.Query(strPath, "SELECT * FROM CustomEquipmentProperty")[0].ItemArray);
            Assert.Equal(2, TestDatabase.Query(strPath, "SELECT * FROM CustomEquipmentPropertyDropDown WHERE EquipmentPropertyID = 6001").Count);
            // Only the child IDs 31 and 32 reach these tables; the keys 901 and 902 do not.
            Assert.Equal(new object[] { 21, 31 }, TestDatabase.Query(strPath, "SELECT * FROM EquipmentPool")[0].ItemArray);
            Assert.Equal(new object[] { 21, 32 }, TestDatabase.Query(strPath, "SELECT * FROM AssociatedEquipment")[0].ItemArray);
        }

        /// <summary>
        /// Class 200 with one drop-down and two property associations. Only the description varies
        /// between calls, so two "Stirred" mixers are identical and a "Heated" one differs in that
        /// one field.
        /// </summary>
        private static CustomEquipmentClass Mixer(string strDescription)
        {
            CustomEquipmentClass mixer = new CustomEquipmentClass();
            mixer.nClassID = 200;
            mixer.strClassName = "Mixer";
            mixer.strEquipmentType = "Vessel";
            // The empty capacity sizing basis is expected back as DBNull in the fourth column of
            // the class row.
            mixer.strCapacitySizingBasis = "";
            mixer.strDescription = strDescription;
            mixer.nBaseCapacity = 10;
            mixer.strBaseCapacityUOM = "m3";
            mixer.nBaseCost = 5000;
            mixer.nBaseYear = 2020;
            mixer.nCostExponent = 0.6;
            CustomEquipmentDropDown agitator = new CustomEquipmentDropDown();
            agitator.strDropDownCategory = "Agitator";
            agitator.strDescription1 = "Paddle";
            mixer.dropDownInfo = new CustomEquipmentDropDown[] { agitator };
            CustomEquipmentClassPropertyAssociation volume = new CustomEquipmentClassPropertyAssociation();
            volume.nEquipmentPropertyID = 1;
            volume.strPropertyUOMBasis = "m3";
            CustomEquipmentClassPropertyAssociation lining = new CustomEquipmentClassPropertyAssociation();
            lining.nEquipmentPropertyID = 7001;
            // The same Lining definition, whose own ID is 6001, is expected to be stored as
            // CustomEquipmentProperty 7001, the ID of its association.
            lining.customProperty = Lining();
            mixer.propertyAssociation = new CustomEquipmentClassPropertyAssociation[] { volume, lining };
            return mixer;
        }

        [Fact]
        public void CustomClassIsStoredReusedOrStoredUnderANewName()
        {
            int nPlantID;
            string strPath = CreateWithPlant(out nPlantID);

            // M1 and M2 should share class 200. M3 has the same name but a different description,
            // so its class should be stored again as "Mixer(1)" under another ID.
            TestDatabase.Save(strPath, EQUIPMENT, nPlantID, 21, "Mixer M1", "Bank1", new Property(422, Mixer("Stirred")));
            TestDatabase.Save(strPath, EQUIPMENT, nPlantID, 22, "Mixer M2", "Bank1", new Property(422, Mixer("Stirred")));
            TestDatabase.Save(strPath, EQUIPMENT, nPlantID, 23, "Mixer M3", "Bank1", new Property(422, Mixer("Heated")));

            DataRowCollection classes = TestDatabase.Query(strPath, "SELECT * FROM CustomEquipmentClass ORDER BY ClassName");
            // Ordered by name, "Mixer" comes before "Mixer(1)", so classes[0] is the original.
            Assert.Equal(2, classes.Count);
            Assert.Equal(new object[] { 200, "Mixer", "Vessel", DBNull.Value, "Stirred", 10.0, "m3", 5000.0, DBNull.Value, 2020, 0.6 }, classes[0].ItemArray);
            Assert.Equal("Mixer(1)", classes[1]["ClassName"]);
            DataRowCollection equipment = TestDatabase.Query(strPath, "SELECT EquipmentClassID FROM ActualEquipmentCommon ORDER BY ActualEquipmentID");
            // The test reads the ID of "Mixer(1)" from the table rather than fixing it, and only
            // requires M3 to point at it.
            Assert.Equal(new object[] { 200, 200, classes[1]["EquipmentClassID"] }, new object[] { equipment[0][0], equipment[1][0], equipment[2][0] });
            Assert.Equal(new object[] { "Agitator", 200, "Paddle", DBNull.Value },
                TestDatabase.Query(strPath, "SELECT * FROM CustomEquipmentDropDown WHERE EquipClassID = 200")[0].ItemArray);
            DataRowCollection associations = TestDatabase.Query(strPath, "SELECT * FROM CustomEquipmentClassPropertyAssociation WHERE EquipmentClassID = 200");
            Assert.Equal(new object[] { 200, 1, "m3" }, associations[0].ItemArray);
            // The association for 7001 has no UOM basis set, so its last column is DBNull.
            Assert.Equal(new object[] { 200, 7001, DBNull.Value }, associations[1].ItemArray);
            Assert.Equal(new object[] { 7001, "Lining", 1 }, TestDatabase.Query(strPath, "SELECT * FROM CustomEquipmentProperty")[0].ItemArray);
        }

        [Fact]
        public void DeleteComponentRemovesEveryRowOnCommit()
        {
            int nPlantID;
            string strPath = CreateWithReactors(out nPlantID);
            NetHelper helper = TestDatabase.OpenHelper(EQUIPMENT, strPath);
            // The delete only takes effect in the file once UpdateBpDatabase commits it, and
            // CloseBpDatabase is called after that.
            helper.DeleteComponent(21);
            helper.UpdateBpDatabase();
            helper.CloseBpDatabase();

            Assert.Empty(TestDatabase.Query(strPath, "SELECT * FROM ActualEquipmentCommon WHERE ActualEquipmentID = 21"));
            Assert.Empty(TestDatabase.Query(strPath, "SELECT * FROM ActualEquipmentProperty WHERE ActualEquipmentID = 21"));
            Assert.Empty(TestDatabase.Query(strPath, "SELECT * FROM EquipmentServerInfo WHERE BatchPlusEquipmentID = 21"));
            // Both tables held rows only for equipment 21, so they end up empty.
            Assert.Empty(TestDatabase.Query(strPath, "SELECT * FROM EquipmentPool"));
            Assert.Empty(TestDatabase.Query(strPath, "SELECT * FROM AssociatedEquipment"));
            // R2 is the one remaining common row.
            Assert.Single(TestDatabase.Query(strPath, "SELECT * FROM ActualEquipmentCommon"));
        }

        [Fact]
        public void LocalQueryReadsTheSavedEquipment()
        {
            int nPlantID;
            string strPath = CreateWithReactors(out nPlantID);
            // This custom class is added straight into the table, so GetClassName is tried on the
            // built-in class of R1 (5) and on a custom one, and 301, which is in neither table,
            // gives false.
            TestDatabase.Execute(strPath, "INSERT INTO CustomEquipmentClass (EquipmentClassID, ClassName) VALUES (300, 'Dryer')");
            NetHelper helper = TestDatabase.OpenHelper(EQUIPMENT, strPath);
            IEquipLocalQuery query = ((EquipDatabaseManager)helper.GetDatabaseMgr()).GetLocalQuery();

            int[] nFacilityIds, nClassIds, nIds;
            string[] strFacilityNames, strNames;
            Assert.True(query.GetFacilities(out nFacilityIds, out strFacilityNames));
            Assert.Equal(new string[] { "North plant" }, strFacilityNames);
            Assert.Equal(nPlantID, query.GetFacilityID("North plant"));
            Assert.True(query.GetLocalEquipments(nPlantID, out nClassIds, out nIds, out strNames));
            // R2 was saved without property 422, and its class is expected as -1.
            Assert.Equal(new int[] { 5, -1 }, nClassIds);
            Assert.Equal(new int[] { 21, 22 }, nIds);
            Assert.Equal(new string[] { "Reactor R1", "Reactor R2" }, strNames);
            Assert.Equal(21, query.GetEquipmentID("Reactor R1", nPlantID));
            Assert.True(query.IsEquipNameExisting(nPlantID, "Reactor R2"));
            Assert.Equal(nPlantID, query.QueryPlantIdByEquipID(21));

            string strClassName;
            Assert.True(query.GetClassName(query.QueryClassIdbyEquipID(21), out strClassName));
            Assert.Equal("Reactor", strClassName);
            Assert.True(query.GetClassName(300, out strClassName));
            Assert.Equal("Dryer", strClassName);
            Assert.False(query.GetClassName(301, out strClassName));

            string strExtraInfo;
            Assert.True(query.LoadExtraInfo(21, out strExtraInfo));
            // Only R1's Volume 2.5 with "m3" and its Note "spare" are expected, joined as "2.50
            // m3; spare".
            Assert.Equal("2.50 m3; spare", strExtraInfo);
            CustomProperty lining;
            Assert.True(query.GetCustomProperty("Lining", out lining));
            Assert.Equal(new string[] { "Glass", "Steel" }, lining.strChoices);

            int[] nServerIDs;
            DateTime[] timestamps;
            string[] strDataBanks;
            Assert.True(query.LoadUpdateInfo(out nIds, out strNames, out timestamps, out nServerIDs, out strDataBanks));
            // Index 1 is R2, whose values all come from the ServerInfoData struct.
            Assert.Equal(new object[] { 22, "Reactor R2", Timestamp, 4712, "Bank2" }, new object[] { nIds[1], strNames[1], timestamps[1], nServerIDs[1], strDataBanks[1] });
            Assert.Equal(2, query.GetLocalUpdateCount());
            int nLocalID;
            string strLocalName;
            // 4711 is R1's server ID; 4713 was never saved.
            Assert.True(query.IsEquipmentImported(4711, out nLocalID, out strLocalName));
            Assert.Equal("Reactor R1", strLocalName);
            Assert.False(query.IsEquipmentImported(4713));
            helper.CloseBpDatabase();
        }

        /// <summary>
        /// Uses a bare database with no fixture. A repeated name gives back the existing ID 1, and
        /// new names get 2 and 3.
        /// </summary>
        [Fact]
        public void AddFacilityFindsOrCreatesThePlant()
        {
            string strPath = TestDatabase.Create();
            using (OleDbConnection connection = TestDatabase.Open(strPath))
            {
                FacilityModification facilities = new FacilityModification(connection);
                Assert.Equal(1, facilities.AddFacility("North"));
                Assert.Equal(1, facilities.AddFacility("North"));
                Assert.Equal(2, facilities.AddFacility("South"));
                Assert.Equal(3, facilities.AddFacility("East"));
            }
            // Plant 3 is removed outside the library, and the next new plant still gets 4 rather
            // than reusing 3.
            TestDatabase.Execute(strPath, "DELETE FROM Plant WHERE PlantID = 3");
            using (OleDbConnection connection = TestDatabase.Open(strPath))
            {
                Assert.Equal(4, new FacilityModification(connection).AddFacility("West"));
            }

            // Only the Plant row is deleted, so four link rows remain and links[3] is West. Each
            // link carries project 1 and the plant name.
            DataRowCollection links = TestDatabase.Query(strPath, "SELECT * FROM [Plant-To-Project] ORDER BY PlantID");
            Assert.Equal(new object[] { 1, 1, "North" }, links[0].ItemArray);
            Assert.Equal(new object[] { 2, 1, "South" }, links[1].ItemArray);
            Assert.Equal(new object[] { 4, 1, "West" }, links[3].ItemArray);
            Assert.Equal(new object[] { 4, "West" }, TestDatabase.Query(strPath, "SELECT * FROM Plant WHERE PlantName = 'West'")[0].ItemArray);
        }

        [Fact]
        public void UnknownClassesAndPropertiesThrowAndUnknownPoolMembersAreSkipped()
        {
            int nPlantID;
            string strPath = CreateWithPlant(out nPlantID);

            // Class 500 is neither built in nor seeded, so the save throws, and the test fixes the
            // exact message.
            Exception exception = Assert.Throws<Exception>(() =>
                TestDatabase.Save(strPath, EQUIPMENT, nPlantID, 21, "Reactor R1", "Bank1", new Property(422, 500)));
            Assert.Equal("Cannot recognize the class id. Class ID: 500", exception.Message);
            // Property 2000 matches no seeded or custom property and throws with its own message.
            exception = Assert.Throws<Exception>(() =>
                TestDatabase.Save(strPath, EQUIPMENT, nPlantID, 21, "Reactor R1", "Bank1", new Property(2000, 3.0, "Size")));
            Assert.Equal("undefined property found. Property ID: 2000", exception.Message);

            // Plant 0 is expected to be stored as a null PlantID. Pool key 999 was never saved to
            // the cleared pool manager, so the save goes through and adds no EquipmentPool row.
            TestDatabase.Save(strPath, EQUIPMENT, 0, 21, "Pool A", "Bank1", new Property(443, new int[] { 999 }));
            Assert.Equal(new object[] { "Pool A", DBNull.Value }, TestDatabase.Query(strPath, "SELECT BPTag, PlantID FROM ActualEquipmentCommon")[0].ItemArray);
            Assert.Empty(TestDatabase.Query(strPath, "SELECT * FROM EquipmentPool"));
        }
    }
}
