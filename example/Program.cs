/*
 * Builds a fresh project database, adds a facility on a plain connection, and then runs two
 * NetHelper sessions one after the other, first for materials and then for equipment. Each session
 * is opened through Open, saves one component, calls UpdateBpDatabase, reads the stored rows back
 * through its manager's local query, prints them and closes. The facility ID returned in the first
 * step is passed as the plant of the equipment item, so listing equipment by facility finds it.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Equipment;
using BelneLia.BatchPlus.Equipment.Modification;
using BelneLia.BatchPlus.Equipment.Query;
using BelneLia.BatchPlus.Material.Query;

namespace BelneLia.BatchPlus.Example
{
    /// <summary>
    /// Does the host's part: makes a project database, adds a facility, saves one material and one
    /// equipment item through NetHelper and prints them as read back through the managers.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The only argument is the path of the database file to create, and any other count
            // exits with code 2.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <new database file>");
                return 2;
            }
            string strPath = args[0];
            ProjectDatabase.Create(strPath);

            int nPlantID;
            // The facility is added on a separate connection that the using block closes before
            // NetHelper opens the same file.
            using (OleDbConnection connection = new OleDbConnection(ProjectDatabase.ConnectionString(strPath)))
            {
                connection.Open();
                nPlantID = new FacilityModification(connection).AddFacility("North plant");
            }

            NetHelper material = Open(NetHelper.EBPDATABASESELECTOR.E_TEMPMATERIALDATABASE, strPath);
            material.SaveComponent(new Component(new Property(903, "Salt water"), new Property(914, "Corrosive"),
                new Property(923, 42), new Property(924, "BRINE-S")), 7, "Brine", "Bank1");
            material.UpdateBpDatabase();
            IMaterialLocalQuery materialQuery = ((MaterialDatabaseManager)material.GetDatabaseMgr()).GetLocalQuery();
            int[] nIds;
            string[] strNames;
            // nIds and strNames come back index-paired, so entry i of each describes the same
            // material; the equipment loop below reuses both variables.
            materialQuery.GetLocalMaterials(out nIds, out strNames);
            for (int i = 0; i < nIds.Length; ++i)
            {
                Console.WriteLine("Material {0}: {1}, imported from server ID 42: {2}", nIds[i], strNames[i], materialQuery.IsMaterialImported(42));
            }
            material.CloseBpDatabase();

            NetHelper equipment = Open(NetHelper.EBPDATABASESELECTOR.E_TEMPEQUIPMENTDATABASE, strPath);
            equipment.SaveComponent(new Component(new Property(428, "Acme"), new Property(449, 4711),
                new Property(450, "R-100")), nPlantID, 21, "Reactor R1", "Bank1");
            equipment.UpdateBpDatabase();
            IEquipLocalQuery equipmentQuery = ((EquipDatabaseManager)equipment.GetDatabaseMgr()).GetLocalQuery();
            int[] nFacilityIds;
            string[] strFacilityNames;
            equipmentQuery.GetFacilities(out nFacilityIds, out strFacilityNames);
            // Equipment is listed per facility, so each facility from GetFacilities gets its own
            // GetLocalEquipments call.
            for (int i = 0; i < nFacilityIds.Length; ++i)
            {
                int[] nClassIds;
                equipmentQuery.GetLocalEquipments(nFacilityIds[i], out nClassIds, out nIds, out strNames);
                for (int j = 0; j < nIds.Length; ++j)
                {
                    Console.WriteLine("Equipment {0}: {1} in facility {2}, imported from server ID 4711: {3}",
                        nIds[j], strNames[j], strFacilityNames[i], equipmentQuery.IsEquipmentImported(4711));
                }
            }
            equipment.CloseBpDatabase();
            return 0;
        }

        /// <summary>
        /// Sets the destination, opens the database and begins a transaction, so every later save
        /// in the session runs inside that transaction; a failed open throws instead of returning a
        /// helper.
        /// </summary>
        private static NetHelper Open(NetHelper.EBPDATABASESELECTOR eSelector, string strPath)
        {
            NetHelper helper = new NetHelper(eSelector);
            helper.SetDestDatabase(strPath);
            if (!helper.OpenBpDatabase())
            {
                throw new InvalidOperationException("Cannot open " + strPath);
            }
            helper.BeginTransaction();
            return helper;
        }
    }
}
