namespace BelneLia.BatchPlus.Interfaces
{
	/// <summary>
	/// A component (material or equipment) as the host hands it over for saving.
	/// </summary>
	public interface IComponent
	{
		IProperty[] GetProperties();
	}

	/// <summary>
	/// One property of a component; the ID decides which property set stores it.
	/// </summary>
	public interface IProperty
	{
		int PropertyID { get; }
		object PropertyValue { get; }
		string PropertyName { get; }
		string PropertyUOM { get; }
	}
}
