using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Example
{
    /// <summary>
    /// A property as the host hands it over.
    /// </summary>
    public class Property : IProperty
    {
        public Property(int nID, object value, string strName = null, string strUOM = null)
        {
            PropertyID = nID;
            PropertyValue = value;
            PropertyName = strName;
            PropertyUOM = strUOM;
        }

        public int PropertyID { get; }
        public object PropertyValue { get; }
        public string PropertyName { get; }
        public string PropertyUOM { get; }
    }

    /// <summary>
    /// A material or equipment item as the host hands it over.
    /// </summary>
    public class Component : IComponent
    {
        private readonly IProperty[] m_properties;

        public Component(params IProperty[] properties)
        {
            m_properties = properties;
        }

        public IProperty[] GetProperties()
        {
            return m_properties;
        }
    }
}
