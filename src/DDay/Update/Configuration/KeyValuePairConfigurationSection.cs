namespace DDay.Update.Configuration
{
	using System.Configuration;
	using CommonLib.Configuration;
	using Utilities.Configuration;
		
    /// <summary>
    /// A simple configuration settings class for storing KeyValuePair<string, string> items.
    /// </summary>    
    public class KeyValuePairConfigurationSection : ConfigurationSection
    {
        ConfigurationProperty _CollectionProperty;

        ConfigurationPropertyCollection _PropertyList;
    
        /// <summary>
        /// Gets or sets the 
        /// <see cref="System.Configuration.ConfigurationProperty" />
        /// which represents the sole element of the <em>&amp;lt;kvpSettingsMap/&amp;rt;</em> configuration
        /// element.  This represents a <see cref="KeyValuePairConfigurationElementCollection" /> configuration element.
        /// </summary><value>
        /// The configuration property.
        /// </value>
        /// <seealso cref="KeyValuePairConfigurationElementCollection" />
        /// <seealso cref="ConfigurationProperty" />
        protected ConfigurationProperty  CollectionProperty
        {
            get
            {
                return _CollectionProperty;
            }
            set
            {
                _CollectionProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the 
        /// <see cref="ConfigurationPropertyCollection" /> which represents the
        /// configuration elements within the &lt;kvpSettingsMap/&gt;
        /// configuration element.
        /// </summary><value>
        /// The property list.
        /// </value>
        /// <seealso cref="ConfigurationPropertyCollection" />
        /// <seealso cref="ConfigurationProperty" />
        protected ConfigurationPropertyCollection PropertyList
        {
            get
            {
                return _PropertyList;
            }
            set
            {
                _PropertyList = value;
            }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        /// <exception cref="T:System.Configuration.ConfigurationErrorsException">Attempted to set the
        /// default <see cref="System.Configuration.ConfigurationProperty" /> to
        /// <paramref name="value" />.</exception>
        /// <seealso cref="KeyValuePairConfigurationElementCollection" />
        public virtual KeyValuePairConfigurationElementCollection Items
        {
            get
            {
                return this[CollectionProperty] as KeyValuePairConfigurationElementCollection;
            }
            set
            {
                this[CollectionProperty] = value;
            }
        }

        public virtual KeyValuePairConfigurationElement this[string propertyName]
        {
            get
            {
                return Items[propertyName];
            }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="KeyValuePairConfigurationSection" /> class.
        /// </summary>
        /// <seealso cref="EnsurePropertyBag" />
        public KeyValuePairConfigurationSection()
        {
            EnsurePropertyBag();
        }

        /// <summary>
        /// Ensures the property bag.
        /// </summary>
        /// <returns>A <see cref="ConfigurationPropertyCollection" /> which represents the properties that may be handled by
        /// this element.</returns>
        /// <seealso cref="PropertyList" />
        /// <seealso cref="CollectionProperty" />
        protected virtual ConfigurationPropertyCollection EnsurePropertyBag()
        {
            if (PropertyList == null)
            {
                CollectionProperty = new ConfigurationProperty(null,
                                       typeof(KeyValuePairConfigurationElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
                //Create and initialize property bag
                PropertyList = new ConfigurationPropertyCollection();
                PropertyList.Add(CollectionProperty);
            }
            //Return property bag
            return PropertyList;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        /// <seealso cref="ConfigurationSection.Properties" />
        protected override System.Configuration.ConfigurationPropertyCollection Properties
        {
            get
            {
                return EnsurePropertyBag();
            }
        }
    }
}
