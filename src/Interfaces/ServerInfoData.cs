using System;

namespace BelneLia.BatchPlus.Interfaces
{
	/// <summary>
	/// The whole server info of an imported equipment item, carried as the value of SERVERINFO.
	/// </summary>
	public struct ServerInfoData
	{
		public int nServerEquipmentID;
		public string strNameOnServer;
		public string strServerName;
		public string strDataBankName;
		public DateTime timestamp;
	}
}
