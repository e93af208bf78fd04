    using System;
    using System.Configuration;
    using System.Linq;
    using Utilities.Configuration;

namespace CommonLib.Configuration
{
    /// <summary>
    /// Key/value collection for <see cref="T:DDay.Update.Configuration.KeyValuePairConfigurationSection" /> configuration
    /// sections.  The <see cref="T:KeyValuePairConfigurationElementCollection" /> represents an array of 
    /// <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" /> objects, held within
    /// <see cref="T:DDay.Update.Configuration.KeyValuePairConfigurationSection" />
    /// objects.
    /// </summary>
    public class KeyValuePairConfigurationElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Gets the type of this
        /// <see cref="T:KeyValuePairConfigurationElementCollection" />.
        /// </summary><value>
        /// <see cref="ConfigurationElementCollectionType.AddRemoveClearMap" />.
        /// </value>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" />.
        /// </summary>
        /// <returns>A newly created <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" />.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new KeyValuePairConfigurationElement();
        }
        
        /// <summary>
        /// Creates a new <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" /> with the 
        /// specified name.
        /// </summary>
        /// <param name="elementName">The name.</param>
        /// <returns>A newly created <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" />.</returns>
        protected override ConfigurationElement CreateNewElement(string elementName)
        {
            return new KeyValuePairConfigurationElement { Name = elementName };
        }
        
        /// <summary>
        /// Gets the element key for a specified configuration
        /// element when overridden in a derived class.
        /// </summary>
        /// <param name="element">The <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" /> to
        /// return the key for.</param>
        /// <returns>An <see cref="T:System.Object" /> that acts as the key for the specified
        /// <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" />.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((KeyValuePairConfigurationElement)element).Name;
        }
        
        /// <summary>
        /// Gets or sets the <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" /> at the
        /// specified index.
        /// </summary><value>
        /// A <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" />.
        /// </value>
        public KeyValuePairConfigurationElement this[int index]
        {
            get
            {
                return (KeyValuePairConfigurationElement) BaseGet(index);
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }
        
        /// <summary>
        /// Gets the <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" /> with 
        /// the specified name.
        /// </summary><value>
        /// A <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" />.
        /// </value>
        public new KeyValuePairConfigurationElement this[string Name]
        {
            get
            {
                return (KeyValuePairConfigurationElement) BaseGet(Name);
            }
        }
        
        /// <summary>
        /// Returns the index of a KeyValuePairConfigurationElement object.
        /// </summary>
        /// <param name="kvp">A KeyValuePairConfigurationElement object.</param>
        /// <returns>The index of the object.</returns>
        /// <seealso cref="System.Configuration.ConfigurationElementCollection.BaseIndexOf(System.Configuration.ConfigurationElement)" />
        public int IndexOf(KeyValuePairConfigurationElement kvp)
        {
            return BaseIndexOf(kvp);
        }
        
        /// <summary>
        /// Adds a KeyValuePairConfigurationElement object to the
        /// collection.
        /// </summary>
        /// <param name="kvp">A <see cref="KeyValuePairConfigurationElement" /> to add to the collection.</param>
        public void Add(KeyValuePairConfigurationElement kvp)
        {
            BaseAdd(kvp);
        }

        /// <summary>
        /// Adds a <see cref="T:System.Configuration.ConfigurationElement"/> to the configuration element collection.
        /// </summary>
        /// <param name="element">The element to add.</param>
        protected override void BaseAdd(ConfigurationElement element)
        {
            BaseAdd(element, false);
        }

        /// <summary>
        /// Removes a KeyValuePairConfigurationElement object from the
        /// collection.
        /// </summary>
        /// <param name="kvp">A <see cref="T:Utilities.Configuration.KeyValuePairConfigurationElement" /> to remove from the collection.</param>
        public void Remove(KeyValuePairConfigurationElement kvp)
        {
            if (BaseIndexOf(kvp) >= 0)
            {
                BaseRemove(kvp.Name);
            }
        }
        
        /// <summary>
        /// Removes the object at the specified index from the collection.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }
        
        /// <summary>
        /// Removes a KeyValuePairConfigurationElement object from the
        /// collection.
        /// </summary>
        /// <param name="name">The name.</param>
        public void Remove(string name)
        {
            BaseRemove(name);
        }
        
        /// <summary>
        /// Clears this collection.
        /// </summary>
        public void Clear()
        {
            BaseClear();
        }
    }
}
