namespace BelneLia.BatchPlus.Interfaces
{
	/// <summary>
	/// A custom property definition with its value, carried as the value of a property.
	/// </summary>
	public class CustomProperty
	{
		public int nPropertyID;
		public string strPropertyName;
		public string[] strChoices;
		public int nValidationRule;
		public object objPropertyValue;

		/// <summary>
		/// True when the value is a CustomProperty, which is then given back in customProperty.
		/// </summary>
		public static bool TryConvert(object objValue, ref CustomProperty customProperty)
		{
			if (!(objValue is CustomProperty))
			{
				return false;
			}
			customProperty = (CustomProperty)objValue;
			return true;
		}

		/// <summary>
		/// Compares name, validation rule and choices; the IDs differ between server and project.
		/// </summary>
		public static bool IsSame(CustomProperty first, CustomProperty second)
		{
			if (first.strPropertyName != second.strPropertyName
				|| first.nValidationRule != second.nValidationRule)
			{
				return false;
			}
			string[] strFirstChoices = first.strChoices == null ? new string[0] : first.strChoices;
			string[] strSecondChoices = second.strChoices == null ? new string[0] : second.strChoices;
			if (strFirstChoices.Length != strSecondChoices.Length)
			{
				return false;
			}
			for (int i = 0; i < strFirstChoices.Length; ++i)
			{
				if (strFirstChoices[i] != strSecondChoices[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
