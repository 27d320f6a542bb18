namespace BelneLia.BatchPlus.Interfaces
{
	/// <summary>
	/// A custom equipment class with its drop-down items and property associations, carried as
	/// the value of the class property.
	/// </summary>
	public class CustomEquipmentClass
	{
		public int nClassID;
		public string strClassName;
		public string strEquipmentType;
		public string strCapacitySizingBasis;
		public string strDescription;
		public double nBaseCapacity;
		public string strBaseCapacityUOM;
		public double nBaseCost;
		public string strBaseCostUOM;
		public int nBaseYear;
		public double nCostExponent;
		public CustomEquipmentDropDown[] dropDownInfo;
		public CustomEquipmentClassPropertyAssociation[] propertyAssociation;

		/// <summary>
		/// True when the value is a CustomEquipmentClass, which is then given back in
		/// customEquipmentClass.
		/// </summary>
		public static bool TryConvert(object objValue, ref CustomEquipmentClass customEquipmentClass)
		{
			if (!(objValue is CustomEquipmentClass))
			{
				return false;
			}
			customEquipmentClass = (CustomEquipmentClass)objValue;
			return true;
		}

		/// <summary>
		/// Compares the fields stored in the class table except the ID. Empty text is not stored,
		/// so it counts as the same as null.
		/// </summary>
		public static bool IsSame(CustomEquipmentClass first, CustomEquipmentClass second)
		{
			return IsSameText(first.strClassName, second.strClassName)
				&& IsSameText(first.strEquipmentType, second.strEquipmentType)
				&& IsSameText(first.strCapacitySizingBasis, second.strCapacitySizingBasis)
				&& IsSameText(first.strDescription, second.strDescription)
				&& first.nBaseCapacity == second.nBaseCapacity
				&& IsSameText(first.strBaseCapacityUOM, second.strBaseCapacityUOM)
				&& first.nBaseCost == second.nBaseCost
				&& IsSameText(first.strBaseCostUOM, second.strBaseCostUOM)
				&& first.nBaseYear == second.nBaseYear
				&& first.nCostExponent == second.nCostExponent;
		}

		private static bool IsSameText(string strFirst, string strSecond)
		{
			return (strFirst == null ? "" : strFirst) == (strSecond == null ? "" : strSecond);
		}
	}

	public struct CustomEquipmentDropDown
	{
		public string strDropDownCategory;
		public string strDescription1;
		public string strDescription2;
	}

	/// <summary>
	/// A property of a custom class: a built-in property ID, or a custom property.
	/// </summary>
	public struct CustomEquipmentClassPropertyAssociation
	{
		public int nEquipmentPropertyID;
		public CustomProperty customProperty;
		public string strPropertyUOMBasis;
	}
}
