namespace BelneLia.BatchPlus.Interfaces
{
	public enum ECOMPONENTPHASE
	{
		COMPONENTPHASE_GAS,
		COMPONENTPHASE_LIQUID,
		COMPONENTPHASE_SOLID,
		COMPONENTPHASE_CELL
	}

	/// <summary>
	/// The composition of a mixture, carried as the value of property 922; index i of each array
	/// describes one child component.
	/// </summary>
	public struct MaterialMixtureInfo
	{
		public int[] nChildComponentIDs;
		public ECOMPONENTPHASE[] ePhases;
		public double[] nAmounts;
		public string[] strAmountUOMs;
	}
}
