/*
 * Exposes a configuration section whose body is one default collection of named key-value entries,
 * read directly under the section element. EnsurePropertyBag builds the property list that holds
 * that collection once and keeps it. The constructor and the Properties override both call it, so
 * the section's schema exists before any read. Items and the name indexer then pull entries from
 * that collection.
 */
using System.Configuration;

namespace CommonLib.Configuration
{
    public class KeyValuePairConfigurationSection<TValue> : ConfigurationSection
    {
        #region Properties
        protected ConfigurationProperty CollectionProperty { get; set; }
        protected ConfigurationPropertyCollection PropertyList { get; set; }
        #endregion

        #region ConfigurationSection Members
        public virtual KeyValuePairConfigurationElementCollection<TValue>
                    Items
        {
            get
            {
                // Returns null if the stored value is not of the collection type, rather than
                // throwing.
                return this[CollectionProperty] as KeyValuePairConfigurationElementCollection<TValue>;
            }
            set
            {
                this[CollectionProperty] = value;
            }
        }
        public virtual KeyValuePairConfigurationElement<TValue>
                    this[string propertyName]
        {
            get
            {
                // Finds the entry whose Name matches propertyName through the collection's name
                // key.
                return Items[propertyName];
            }
        }
        #endregion

        #region Constructors
        public KeyValuePairConfigurationSection() : base()
        {
            this.EnsurePropertyBag();
        }
        #endregion

        #region Public Methods
        protected virtual
            ConfigurationPropertyCollection EnsurePropertyBag()
        {
            // This null check makes repeated calls return the same property list instead of
            // building a new one.
            if (this.PropertyList == null)
            {
                // IsDefaultCollection lets the entries sit directly in the section rather than
                // inside a named wrapper element.
                this.CollectionProperty =
                    new ConfigurationProperty(null /* propertyName */,
                                              typeof(KeyValuePairConfigurationElementCollection<TValue>),
                                              null /* defaultValue */,
                                              ConfigurationPropertyOptions.IsDefaultCollection);
                var properties = new ConfigurationPropertyCollection();
                properties.Add(this.CollectionProperty);
                this.PropertyList = properties;
            }

            return this.PropertyList;
        }
        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return this.EnsurePropertyBag();
            }
        }
        #endregion
    }
}
