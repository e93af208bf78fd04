/*
 * Stores named configuration entries of one value type as a keyed map that config files can fill
 * with add, remove and clear elements. Each entry's Name is its key, so lookups, removals and
 * replacements by name all go through it, while the integer indexer and RemoveAt work by position.
 * Every add goes through the overridden BaseAdd, so a repeated name does not throw.
 */
using System;
using System.Configuration;

namespace CommonLib.Configuration
{
    public class KeyValuePairConfigurationElementCollection<TValue> : ConfigurationElementCollection
    {
        #region ConfigurationElementCollection Members
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }
        #endregion
        protected override ConfigurationElement CreateNewElement()
        {
            return new KeyValuePairConfigurationElement<TValue>();
        }

        protected override ConfigurationElement CreateNewElement(string elementName)
        {
            return new KeyValuePairConfigurationElement<TValue>()
            {
                Name = elementName
            };
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((KeyValuePairConfigurationElement<TValue>)element).Name;
        }

        public KeyValuePairConfigurationElement<TValue> this[int index]
        {
            get
            {
                return (KeyValuePairConfigurationElement<TValue>)BaseGet(index);
            }
            set
            {
                // Setting an occupied index removes the old entry first, so the new one takes that
                // position instead of pushing it along.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        new public KeyValuePairConfigurationElement<TValue> this[string Name]
        {
            get
            {
                return (KeyValuePairConfigurationElement<TValue>)BaseGet(Name);
            }
        }

        public int IndexOf(KeyValuePairConfigurationElement<TValue> kvp)
        {
            return BaseIndexOf(kvp);
        }

        public void Add(KeyValuePairConfigurationElement<TValue> kvp)
        {
            BaseAdd(kvp);
        }

        public void Add(String name, TValue value)
        {
            BaseAdd(new KeyValuePairConfigurationElement<TValue>() { Name = name, Value = value });
        }

        /// <summary>
        /// Passing false for throwIfExists means adding a name that is already present does not
        /// raise an error.
        /// </summary>
        protected override void BaseAdd(ConfigurationElement element)
        {
            BaseAdd(element, false);
        }

        public void Remove(KeyValuePairConfigurationElement<TValue> kvp)
        {
            // Removing an entry that is not in the collection does nothing; an entry that is found
            // is removed by its Name key.
            if (BaseIndexOf(kvp) >= 0)
                BaseRemove(kvp.Name);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(String name)
        {
            BaseRemove(name);
        }

        public void Clear()
        {
            BaseClear();
        }
    }

}
