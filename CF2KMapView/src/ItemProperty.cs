/*
 * One item's attributes, mapping attribute name to value string. The copy constructor copies each
 * entry into a new dictionary, so CopyTo gives clones their own attributes. RemoveProperty rejects
 * null or empty names and ignores names that are not present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// 地物属性
    /// </summary>
    public class ItemProperty : Dictionary<string, string>
    {
        public ItemProperty()
            : base()
        {
        }

        public ItemProperty(ItemProperty other)
            : base()
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            // Entries are added one by one, so a clone's later changes do not reach the source.
            foreach (var kvp in other)
            {
                base.Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// 属性名の配列を返す
        /// </summary>
        public string[] GetPropertyNames()
        {
            return this.Keys.ToArray();
        }

        /// <summary>
        /// 属性名を削除
        /// </summary>
        /// <param name="propertyName">削除したい属性名</param>
        public void RemoveProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }
            // Removing a name that is not present is ignored.
            this.Remove(propertyName);
        }
    }
}
