using System.Configuration;

namespace CommonLib.Configuration
{
    /// <summary>
    /// Typed name/value element: the name and value attributes of an add entry.
    /// </summary>
    public class KeyValuePairConfigurationElement<TValue> : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("value")]
        public TValue Value
        {
            get { return (TValue)this["value"]; }
            set { this["value"] = value; }
        }
    }
}
